/*
 * Serializable per-level record of a time and a completion flag; the empty constructor leaves time
 * at 0 and completed false.
 */
using UnityEngine;
using System;

[Serializable]
public class Level
{
    public float time;
    public bool completed;

    public Level()
    {
        
    }


    public Level(float _time, bool _completed)
    {
        time = _time;
        completed = _completed;
    }
}
