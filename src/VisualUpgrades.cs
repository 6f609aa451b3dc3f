/*
 * Serializable pair of object lists for one visual upgrade level.
 */
using System;
using UnityEngine;

[Serializable]
public class VisualUpgrades
{
  public GameObject[] objectsToAdd;
  public GameObject[] objectsToReplace;
}
