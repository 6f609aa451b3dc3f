using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene references of one character in the upgrades popup's character list.
/// </summary>
[Serializable]
public class CharacterSlot
{
    public Image characterImage;
    public Text name;
    public Image bomb;
    public GameObject exclamation;
    public MyButton buttonScript;
    public Image[] bars;
    public GameObject progress;
    public Text nrOfCards;
    public Image greenBar;
}
