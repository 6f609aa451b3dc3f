using UnityEngine;

/// <summary>
/// Lives across scenes and holds the game's services; the saved progress is read the first time
/// GameStatus is asked for, and written again when the application quits.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    private GameStatusTracker gameStatus;
    private SoundLoaderManager soundLoader;
    private TextLoader textLoader;
    private TutorialManager tutorialManager;

    public GameStatusTracker GameStatus
    {
        get
        {
            if (gameStatus == null)
            {
                gameStatus = GameStatusTracker.LoadGameStatus();
            }
            return gameStatus;
        }
    }

    public SoundLoaderManager SoundLoader
    {
        get
        {
            if (soundLoader == null)
            {
                soundLoader = gameObject.AddComponent<SoundLoaderManager>();
            }
            return soundLoader;
        }
    }

    public TextLoader TextLoader
    {
        get
        {
            if (textLoader == null)
            {
                textLoader = new TextLoader();
            }
            return textLoader;
        }
    }

    public TutorialManager TutorialManagerRef
    {
        get
        {
            if (tutorialManager == null)
            {
                tutorialManager = new TutorialManager();
            }
            return tutorialManager;
        }
    }

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    private void OnApplicationQuit()
    {
        GameStatus.SaveGameStatus();
    }
}
