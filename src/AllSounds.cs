/*
 * Looks up testSound by a SoundNames value's integer, so list order must follow the enum.
 */
using System.Collections.Generic;
using UnityEngine;

public class AllSounds : MonoBehaviour
{
  public bool showSettings;
  [HideInInspector]
  public List<string> testSound;

  public string GetSoundName(SoundNames soundName)
  {
    return this.testSound[(int) soundName];
  }
}
