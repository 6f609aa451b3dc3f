/*
 * Shows the end-of-level screen. It removes the level objects, picks the result and chest, and
 * adds the level diamonds to the total. A win means the current level is the last playable one:
 * the chest type comes from PrizeManager and the level is increased. A replay always gives Wood,
 * and a loss keeps the field's default BoxTypes value. The chest prefab is loaded from Resources
 * "BoxTypes/<name>" under boxHolder indexed by the enum value, so the holder order must follow
 * BoxTypes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelCompletedController : GenericInterfaceController
{
    public Transform[] boxHolder;
    public Text boxName;
    public GameObject box;

    /// <summary>
    /// Hides a base member with the same name; code typed as the base class sees the base one.
    /// </summary>
    new protected LevelResults result;
    TopInterfaceController topInterfaceController;
    GameObject boxToOpen;
    BoxTypes boxType;

    public override void Start()
    {
        base.Start();
        Destroy(GameObject.Find(AllModels.Level.ToString()));

        Destroy(GameObject.Find("WinCelebration(Clone)"));

        var goodies = GameObject.FindGameObjectsWithTag("Circle");
        for (int i = 0; i < goodies.Length; i++)
        {
            Destroy(goodies[i]);
        }

        if (LevelManager.levelFailed == true)
        {
            result = LevelResults.Lost;
        }
        else
        {
            // The replay button is hidden after wins and replays, so it is shown only after a
            // loss.
            GameObject.Find("MenuButton_Replay").SetActive(false);
            if (GameStatus.CurrentLevel != GameStatus.LastPlayableLevel)
            {
                result = LevelResults.Replay;
            }
            else
            {
                result = LevelResults.Win;
            }
        }
        SoundLoader.FadeInLoop();
        SoundLoader.AddLoopSound(SoundNames.BackgroundMusicMap, true, true);

        if (result == LevelResults.Win)
        {
            boxType = PrizeManager.GetBoxType();
            GameStatus.IncreaseLevel();
        }
        if (result == LevelResults.Replay)
        {
            boxType = BoxTypes.Wood;
        }
        GameStatus.SavedBoxType = boxType;
        boxToOpen = Instantiate(Resources.Load<GameObject>("BoxTypes/" + boxType.ToString()));
        boxToOpen.transform.SetParent(boxHolder[(int)boxType], false);
        boxName.text = Singleton<GameManager>.Instance.TextLoader.GetText("chest" + boxType.ToString() + "_id");
        // Added for every result, including a loss.
        GameStatus.TotalDiamonds += GameStatus.LevelDiamonds;
    }
    public override void EnableAnimation()
    {
        base.EnableAnimation();
    }
    public override void EnableButtons()
    {
        base.EnableButtons();
    }
    public override void DisableButtons()
    {
        base.DisableButtons();
        if (topInterfaceController)
        {
            topInterfaceController.DisableButtons();
        }
    }
    /// <summary>
    /// Doesn't call the base handler. The key holder and the continue button both open the chest
    /// prize pop-up with an interstitial; the replay button reloads the active scene.
    /// </summary>
    public override void PerformClickActions(GameObject button)
    {
        if (button.name == "KeyHolder")
        {
            GameStatus.ShowInterstitial();
            AssetsLoader.Load(PopupNames.BoxPrizePopup.ToString(), this);
            return;
        }
        if (button.name == AllButtons.MenuButton_LevelCompleted.ToString())
        {
            AssetsLoader.Load(PopupNames.BoxPrizePopup.ToString(), this);
            GameStatus.ShowInterstitial();
            DisableButtons();
        }
        if (button.name == "MenuButton_Replay")
        {
            StartLoad();
        }
    }
    void StartLoad()
    {
        AssetsLoader.Load(SceneManager.GetActiveScene().name, LoadingType.Scene, LoadingDirection.TopToBottom, true);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
