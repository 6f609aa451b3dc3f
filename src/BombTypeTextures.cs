using System;
using UnityEngine;

/// <summary>
/// One colour's bomb pictures, indexed by BombTypes.
/// </summary>
[Serializable]
public class BombTypeTextures
{
    public Sprite[] type;
}
