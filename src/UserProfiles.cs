/*
 * Serializable profile holding a name and a level list. A new instance is named Unknown and has
 * two levels: time 2 completed, and time 3 not completed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class UserProfiles
{
    public string name;
    public List<Level> levels;

    public UserProfiles()
    {
        this.name = "Unknown";

        this.levels = new List<Level>();
        this.levels.Add(new Level(2,true));
        this.levels.Add(new Level(3,false));
    }
}
