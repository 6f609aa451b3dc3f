using UnityEngine;

/// <summary>
/// One board cell's object: its GemObjects type, its cell, its colour (GemObjects.Null for objects
/// that are not gems or bombs) and the hits it can still take.
/// </summary>
public class LevelObject : MonoBehaviour
{
    public int type;
    public int row;
    public int column;
    public int gemColor;
    public int life;
    public SpriteRenderer spriteRenderer;
    public Sprite originalTexture;
}
