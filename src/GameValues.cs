/*
 * Serializable settings record with defaults, loaded and saved by TestSave through SaveManager.
 */
using UnityEngine;
using System;

[Serializable]
public class GameValues
{
    public int currentLevel;
    public bool showVideo = true;
    public float musicVolume = 1.0f;
    public string randomText = "Random Text";
}
