using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The interface's view of one level goal: its counter, picture, check mark and animator.
/// </summary>
public class DisplayGoal
{
    public Text text;
    public Image image;
    public GameObject checkMark;
    public Animator animator;
}
