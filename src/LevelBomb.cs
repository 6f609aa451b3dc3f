using UnityEngine;

/// <summary>
/// Marks a board object as a bomb.
/// </summary>
public class LevelBomb : MonoBehaviour
{
    public Bomb bomb;
}
