using System.Collections;
using UnityEngine;

/// <summary>
/// Runs the level: builds its board from the current level's settings, turns each move of
/// ProcessUserInput into goal progress, enemy damage and a spent move, refills the board once every
/// collected object has arrived, and ends the level as completed when the goals are met or as
/// failed when the moves run out.
/// </summary>
public class LevelManager : Singleton<LevelManager>
{
    public static bool levelFailed;

    public ProcessUserInput ProcessUserInputRef;
    public ObjectManager ObjectsManager;
    public AnimationManager AnimationManagerRef;
    public TopPartThumbleJungle TopPartController;
    public InGameInterfaceController inGameInterfaceController;
    public BombsManager BombsManagerRef;
    public GoalManager GoalManagerRef;

    private int pendingDamage;
    private int objectsToCollect;
    private int objectsCollected;

    private GameStatusTracker GameStatus
    {
        get { return Singleton<GameManager>.Instance.GameStatus; }
    }

    private void Awake()
    {
        levelFailed = false;
        GameStatus.LoadLevel();
        BombsManagerRef = new BombsManager();
        GoalManagerRef = new GoalManager(GameStatus);
        ObjectsManager.BuildBoard();
        // The intro belongs to the game's first level.
        if (GameStatus.CurrentLevel != 0)
        {
            Destroy(GameObject.Find("Intro"));
        }
    }

    private void Start()
    {
        Singleton<GameManager>.Instance.SoundLoader.AddLoopSound(SoundNames.BackgroundMusicInGame, true, false);
    }

    public void EnableBoardInput()
    {
        ProcessUserInputRef.EnableUserInput();
    }

    public void DisableBoardInput()
    {
        ProcessUserInputRef.DisableUserInput();
    }

    /// <summary>
    /// The first gem of a chain: its colour's animals are the ones in play.
    /// </summary>
    public void InitialPressAction(int type)
    {
        if (type < GameStatus.specialObjectsValue)
        {
            GameStatusTracker.animalColor = type % 10;
        }
    }

    /// <summary>
    /// The damage the chain (and the cells its bombs hit) would deal, shown while it is drawn: gems
    /// deal their fruit damage times their bonus, bombs their bomb damage.
    /// </summary>
    public void DuringMoveAction(GemsOnBoard[] chain, GemsOnBoard[] hitByBombs)
    {
        pendingDamage = Damage(chain) + Damage(hitByBombs);
        ScoreManager.UpdateScore(pendingDamage);
    }

    private int Damage(GemsOnBoard[] gems)
    {
        int damage = 0;
        foreach (GemsOnBoard gem in gems)
        {
            if (gem.type >= (int)GemObjects.Bomb1 && gem.type <= (int)GemObjects.Bomb5)
            {
                damage += GameStatus.BombDamage(gem.bomblevel);
            }
            else if (gem.type < GameStatus.specialObjectsValue)
            {
                damage += GoalManagerRef.FruitDamage(gem.type) * gem.sandBonusDamage;
            }
        }
        return damage;
    }

    /// <summary>
    /// A completed move deals its damage and spends a move; nrOfObjects objects are then on their
    /// way. A refused one clears the preview.
    /// </summary>
    public void OnReleaseAction(bool completed, int nrOfObjects, Vector3 position)
    {
        if (!completed)
        {
            ScoreManager.UpdateScore(0);
            return;
        }
        objectsToCollect = nrOfObjects;
        objectsCollected = 0;
        GoalManagerRef.DamageEnemy(pendingDamage);
        pendingDamage = 0;
        MovesManager.SpendMove(GameStatus, GoalManagerRef.GoalsCompleted());
    }

    /// <summary>
    /// A collected object of that colour has arrived; value is 2 from a bonus cell, else 1.
    /// </summary>
    public void GemCollected(int color, int value)
    {
        if (color >= 0)
        {
            GoalManagerRef.Collect(GoalType.CollectGems, (GemObjects)color, value);
        }
        objectsCollected++;
        if (objectsCollected == objectsToCollect)
        {
            StartCoroutine(FinishMove());
        }
    }

    private IEnumerator FinishMove()
    {
        ProcessUserInputRef.ResetOnRelease(true);
        do
        {
            ObjectsManager.FillEmptyCells();
            Singleton<GameManager>.Instance.SoundLoader.AddFxSound(SoundNames.DiamondDrop, false);
            yield return new WaitForSeconds(AnimationManagerRef.fallTime);
        }
        while (ObjectsManager.CollectHoney());
        if (GoalManagerRef.GoalsCompleted())
        {
            LevelCompleted();
        }
        else if (GameStatus.NrOfMoves <= 0)
        {
            inGameInterfaceController.LevelFailedPopUp();
        }
        else
        {
            ProcessUserInputRef.EnableUserInput();
        }
    }

    private void LevelCompleted()
    {
        DisableBoardInput();
        Singleton<GameManager>.Instance.SoundLoader.AddFxSound(SoundNames.EndLevelWin, false);
        Destroy(inGameInterfaceController.gameObject);
        AssetsLoader.Load(GUIInterfaceNames.LevelCompleted.ToString(), LoadingType.Interface, LoadingDirection.None_UseInterfaceAnimation, false);
    }

    /// <summary>
    /// Ends the level as failed, when the player gives up after running out of moves.
    /// </summary>
    public void LevelFailed()
    {
        levelFailed = true;
        Destroy(inGameInterfaceController.gameObject);
        AssetsLoader.Load("LevelFailed", LoadingType.Interface, LoadingDirection.None_UseInterfaceAnimation, false);
    }
}
