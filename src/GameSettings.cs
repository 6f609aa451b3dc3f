using UnityEngine;

/// <summary>
/// Timings of a move and the art shared by the board, loaded from Resources the first time.
/// </summary>
public class GameSettings
{
    private static GameSettings instance;

    /// <summary>
    /// Seconds a collected object flies before it is counted.
    /// </summary>
    public float objectsGoTo3DSpaceTime = 0.3f;
    /// <summary>
    /// Seconds between the collection of one chain object and the next.
    /// </summary>
    public float nextObjectDelay = 0.05f;
    public GameObject obliqueChain;
    public GameObject horizontalChain;
    public Sprite[] normalGems = new Sprite[5];
    public BombTypeTextures[] bombTextures = new BombTypeTextures[5];

    public static GameSettings Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameSettings();
            }
            return instance;
        }
    }

    private GameSettings()
    {
        obliqueChain = Resources.Load<GameObject>("Objects/ObliqueChain");
        horizontalChain = Resources.Load<GameObject>("Objects/HorizontalChain");
        for (int color = 0; color < normalGems.Length; color++)
        {
            normalGems[color] = Resources.Load<Sprite>("Textures/Objects/cub_" + (GemObjects)color);
            bombTextures[color] = new BombTypeTextures { type = new Sprite[4] };
            for (int type = 0; type < 4; type++)
            {
                bombTextures[color].type[type] = Resources.Load<Sprite>("Textures/FinalBombsNormal/" + (GemObjects)color + (BombTypes)type);
            }
        }
    }
}
