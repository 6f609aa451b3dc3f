/*
 * Drives the in-game HUD. It builds one counter per level goal, shows the moves left, the enemy
 * life bar and damage, the booster buttons and the animal bomb previews, and it orders the pop-ups
 * shown around the level. Start subscribes to static move, goal and score events, clones the goal
 * template for each goal, sets the booster lock states, and then calls LoadPopUps. LoadPopUps
 * works as a chain: the intro callback, CloseIntro or PopupWasClosed call it again, and each call
 * takes the next pending step until it enables input. OnDestroy removes the static subscriptions
 * made here.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Collections;

public class InGameInterfaceController : GenericInterfaceController
{
    public Image iminityFruit;
    public Image damageFruit;
    public Text currentDamage;
    public Image lifeBar;
    public Image lifeBarOver;
    public GameObject goalElement;
    public Text nrOfMovesText;
    public GameObject pauseButton;
    public Sprite[] goalType;
    public Sprite[] colors;
    public Sprite[] enemies;
    /// <summary>
    /// Four buttons, found by the names Booster_0 to Booster_3 in Start.
    /// </summary>
    BoosterScript[] boosterButtons;
    bool showTutorial;
    int clicks;
    /// <summary>
    /// Five preview sprites, indexed by gem color.
    /// </summary>
    SpriteRenderer[] animalBombs;
    /// <summary>
    /// Cached on first read through LevelGoals; entry i matches goals[i].
    /// </summary>
    List<ActiveGoal> levelGoals;
    DisplayGoal[] goals;
    private bool readStory;
    private bool hasStory;
    private bool readGoals;
    private bool hasGoals;
    private bool loadInGameMenu;
    private bool hasEnergyShop;
    private bool showShop;
    private bool loadOutOfMoves;
    /// <summary>
    /// When true, PopupWasClosed fires the animator's Show trigger and clears the flag.
    /// </summary>
    bool interfaceIsHidden;
    Animator interfaceAnimator;
    int oldNrOfEnemies;
    /// <summary>
    /// Index in LevelGoals of the KillEnemy goal that ScoreUpdated reads; it stays 0 when the level
    /// has no such goal.
    /// </summary>
    int enemyGoal;
    bool showInterfaceTutorial = true;
    bool afterTutorial;
    bool inGameTutorial;
    /// <summary>
    /// True while a booster is selected. It is also set after pressing a locked booster, so
    /// PopupIsActive shows the unavailable text.
    /// </summary>
    bool boosterActivated;

    /// <summary>
    /// Reads the goal list from LevelManager's GoalManager once, then returns the cached reference.
    /// </summary>
    private List<ActiveGoal> LevelGoals
    {
        get
        {
            if (levelGoals == null)
            {
                levelGoals = Singleton<LevelManager>.Instance.GoalManagerRef.LevelGoals;
            }
            return levelGoals;
        }
    }
    /// <summary>
    /// The first get asks GameStatus once. After that, only the setter changes the answer, so
    /// setting false marks the story as handled for this controller.
    /// </summary>
    private bool HasStory
    {
        get
        {
            if (readStory == false)
            {
                readStory = true;
                hasStory = GameStatus.CurrentLevelHasStory();
            }
            return hasStory;
        }
        set
        {
            hasStory = value;
        }
    }
    private bool HasGoals
    {
        get
        {
            if (readGoals == false)
            {
                readGoals = true;
                hasGoals = GameStatus.CurrentLevelHasGoals();
            }
            return hasGoals;
        }
        set
        {
            hasGoals = value;
        }
    }
    /// <summary>
    /// A value of -1 means no animal is pending. The value lives in GameStatus, so clearing it
    /// lasts beyond this controller.
    /// </summary>
    private int AnimalReadyToUnlock
    {
        get
        {
            return GameStatus.AnimalReadyToUnlock;
        }
        set
        {
            GameStatus.AnimalReadyToUnlock = value;
        }
    }
    
    public override void Start()
    {
        base.Start();
        animalBombs = new SpriteRenderer[5];

        // Looks up AnimalBomb0 to AnimalBomb4 by name; each stays hidden until a Change button
        // shows it.
        for (int i = 0; i < animalBombs.Length; i++)
        {
            animalBombs[i] = GameObject.Find("AnimalBomb" + i).GetComponent<SpriteRenderer>();
            animalBombs[i].gameObject.SetActive(false);
        }

        // Levels 0 and 1 get no pause button.
        if (GameStatus.LastPlayableLevel == 0 || GameStatus.LastPlayableLevel == 1)
        {
            Destroy(pauseButton);
        }

        interfaceAnimator = this.gameObject.GetComponent<Animator>();
        // Static events, unsubscribed in OnDestroy so they don't call a destroyed object.
        MovesManager.onNrOfMovesChanged += UpdateMoves;
        MovesManager.onOutOfMoves += OutOfMoves;
        ActiveGoal.onGoalUpdated += UpdateInterface;
        nrOfMovesText.text = GameStatus.NrOfMoves.ToString();
        goals = new DisplayGoal[LevelGoals.Count];
        for (int i = 0; i < LevelGoals.Count; i++)
        {
            // Clones the goal template under the same parent. The scale is reset to 1 because
            // SetParent keeps world scale by default.
            GameObject g = Instantiate(goalElement);
            g.name += i;
            g.SetActive(true);
            g.transform.SetParent(goalElement.transform.parent);
            g.transform.localScale = new Vector3(1, 1, 1);
            goals[i] = new DisplayGoal();
            goals[i].text = g.transform.FindChild("Text").GetComponent<Text>();
            goals[i].image = g.transform.FindChild("Image").GetComponent<Image>();
            goals[i].text.text = "x" + LevelGoals[i].GetValue().ToString();
            goals[i].checkMark = goals[i].image.transform.FindChild("Bifa").gameObject;
            goals[i].animator = g.GetComponent<Animator>();
            goals[i].checkMark.SetActive(false);
            // CollectGems goals use the gem color sprite; other goals index goalType by the
            // GoalType value, so the array order must follow the enum.
            if (LevelGoals[i].GetGoalType() != GoalType.CollectGems)
            {
                goals[i].image.sprite = goalType[(int)LevelGoals[i].GetGoalType()];
            }
            else
            {
                goals[i].image.sprite = colors[(int)LevelGoals[i].GetGemType()];
            }

            // KillEnemy goals show the enemy count rather than the goal value. They remember their
            // index for ScoreUpdated and subscribe to score updates.
            if (LevelGoals[i].GetGoalType() == GoalType.KillEnemy)
            {
                goals[i].text.text = "x" + GameStatus.NrOfEnemies;
                enemyGoal = i;
                ScoreManager.onScoreUpdated += ScoreUpdated;
            }
        }
        showTutorial = true;
        boosterButtons = new BoosterScript[4];
        for (int i = 0; i < 4; i++)
        {
            boosterButtons[i] = GameObject.Find("Booster_" + i).GetComponent<BoosterScript>();
            boosterButtons[i].UpdateText(GameStatus.GetNrOfBoosters(i));
            // For a locked booster, BoosterIndex is set before Lock, so after the loop it holds
            // the highest locked index.
            if (GameStatus.BoosterIsAvailable(i) == false)
            {
                GameStatus.BoosterIndex = i;
                boosterButtons[i].Lock(GameStatus.BoosterIndex);
            }
            else
            {
                boosterButtons[i].Unlock();
            }
        }
        FadeAllBombs();
        UpdateGoals();
        // Fills the damage text with the enemy goal's remaining value and sets the life bar with
        // no pending damage.
        ScoreUpdated(0);
        // The overlay bar starts empty; UpdateInterface fills it as enemy damage is confirmed.
        lifeBarOver.fillAmount = 0;
        LoadPopUps();
    }
    /// <summary>
    /// Intro calls this on the click after its animation; it removes the intro object and resumes
    /// the pop-up chain.
    /// </summary>
    internal void CloseIntro()
    {
        Destroy(GameObject.Find("Intro"));
        LoadPopUps();
    }
    void FadeAllBombs()
    {
        for (int i = 0; i < animalBombs.Length; i++)
        {
            animalBombs[i].gameObject.SetActive(false);
        }
    }
    void UpdateBoosterValues()
    {
        for (int i = 0; i < boosterButtons.Length; i++)
        {
            boosterButtons[i].UpdateText(GameStatus.GetNrOfBoosters(i));
        }
    }
    /// <summary>
    /// Shows a preview only when a bomb is selected for that color (-1 means none). The sprite is
    /// taken from the bomb type of the selected bomb, and the preview hides 3 seconds later. The
    /// color index is used as the slot.
    /// </summary>
    void ActivateAnimalBomb(int bombNumber, int color, int type)
    {
        if (GameStatus.SelectedBombs[color] != -1)
        {
            animalBombs[color].sprite = GameSettings.Instance.bombTextures[color].type[(int)GameStatus.GetBombType(color, GameStatus.SelectedBombs[color])];
            animalBombs[color].gameObject.SetActive(true);
            StartCoroutine(HideAnimalBomb(color, color, type));
        }
    }
    IEnumerator HideAnimalBomb(int bombNumber, int color, int type)
    {
        yield return new WaitForSeconds(3f);
        animalBombs[bombNumber].gameObject.SetActive(false);
    }
    /// <summary>
    /// For each KillEnemy goal, sets the enemy sprite and shows the resistant and weak color icons.
    /// GemObjects.Null hides that icon's parent panel.
    /// </summary>
    void UpdateGoals()
    {
        for (int i = 0; i < LevelGoals.Count; i++)
        {
            if (LevelGoals[i].GetGoalType() == GoalType.KillEnemy)
            {
                goals[i].image.sprite = enemies[LevelGoals[i].GetEnemyNumber()];
                if (LevelGoals[i].GetResistentColor() == GemObjects.Null)
                {
                    iminityFruit.transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    iminityFruit.transform.parent.gameObject.SetActive(true);
                    iminityFruit.sprite = colors[(int)LevelGoals[i].GetResistentColor()];
                }
                if (LevelGoals[i].GetWeekColor() == GemObjects.Null)
                {
                    damageFruit.transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    damageFruit.transform.parent.gameObject.SetActive(true);
                    damageFruit.sprite = colors[(int)LevelGoals[i].GetWeekColor()];
                }
            }
        }
    }
    /// <summary>
    /// Shows 0 moves and, through UpdateMoves, disables input.
    /// </summary>
    void OutOfMoves()
    {
        UpdateMoves(0, false);
    }

    public void HideBar()
    {
        lifeBar.transform.parent.gameObject.SetActive(false);
    }
    public void ShowBar()
    {
        lifeBar.transform.parent.gameObject.SetActive(true);
    }

    public override void ListenForInterfaceWasLoadedEvent()
    {
        base.ListenForInterfaceWasLoadedEvent();
    }
    /// <summary>
    /// Only unsubscribes from the loaded event; nothing else runs here.
    /// </summary>
    public override void AllWasLoaded()
    {
        AssetsLoaderManager.onInterfaceWasLoaded -= AllWasLoaded;
    }
    /// <summary>
    /// Chooses the pop-up text key. The unavailable-booster message takes priority and clears
    /// boosterActivated. Otherwise the key is built from the level: on level 7 with neither flag
    /// set, it is "storyInLevel_7_id". Once afterTutorial or inGameTutorial is set, it keeps
    /// choosing that key.
    /// </summary>
    public override void PopupIsActive(GenericPopup popupScript)
    {
        base.PopupIsActive(popupScript);
        if (boosterActivated && !GameStatus.BoosterIsAvailable(GameStatus.BoosterIndex))
        {
            boosterActivated = false;
            popupScript.SetText(TextIds.boosterUnavailable_id.ToString(), string.Empty);
            return;
        }
        if (afterTutorial)
        {
            popupScript.SetText("afterTutorial_" + GameStatus.CurrentLevel + "_id", string.Empty);
        }
        else if (inGameTutorial)
        {
            popupScript.SetText("inGameTutorial_" + GameStatus.CurrentLevel + "_id", string.Empty);
        }
        else
        {
            popupScript.SetText("storyInLevel_" + GameStatus.CurrentLevel + "_id", string.Empty);
        }
        // Level 1's pop-up also gets an image.
        if (GameStatus.CurrentLevel == 1)
        {
            popupScript.SetImage();
        }
    }
    /// <summary>
    /// Refreshes the booster counts, since a closed shop may have changed them, shows the interface
    /// again if hidden, and continues the chain. On a booster unlock level, closing the no-image
    /// tutorial pop-up starts the first interface tutorial step for that booster. Only the first
    /// booster also blocks board input while its tutorial is active and passes true to
    /// ShowInterfaceTutorial.
    /// </summary>
    public override void PopupWasClosed(string name)
    {
        base.PopupWasClosed(name);
        UpdateBoosterValues();
        if (interfaceIsHidden)
        {
            interfaceAnimator.SetTrigger("Show");
            interfaceIsHidden = false;
        }
        LoadPopUps();
        if (GameStatus.CurrentLevel == GameStatus.boosterUnlockLevel[0])
        {
            if (name == PopupNames.TutorialPopupNoImage.ToString())
            {
                Singleton<GameManager>.Instance.TutorialManagerRef.ActivateTutorial(TutorialManager.TutorialTypes.ChrossBooster1_InGameInterface);
                if (Singleton<GameManager>.Instance.TutorialManagerRef.IsTutorialActive(TutorialManager.TutorialTypes.ChrossBooster1_InGameInterface))
                {
                    Debug.Log("aaaaaaaaaaaaaaaaaaaaaaaaaa");
                    Singleton<LevelManager>.Instance.ProcessUserInputRef.DontEnable();
                }
                Singleton<GameManager>.Instance.TutorialManagerRef.ShowInterfaceTutorial(this.gameObject.name, true);
            }
        }
        if (GameStatus.CurrentLevel == GameStatus.boosterUnlockLevel[1])
        {
            if (name == PopupNames.TutorialPopupNoImage.ToString())
            {
                Singleton<GameManager>.Instance.TutorialManagerRef.ActivateTutorial(TutorialManager.TutorialTypes.ShuffleBooster1_InGameInterface);
                Singleton<GameManager>.Instance.TutorialManagerRef.ShowInterfaceTutorial(this.gameObject.name, false);
            }
        }
        if (GameStatus.CurrentLevel == GameStatus.boosterUnlockLevel[2])
        {
            if (name == PopupNames.TutorialPopupNoImage.ToString())
            {
                Singleton<GameManager>.Instance.TutorialManagerRef.ActivateTutorial(TutorialManager.TutorialTypes.ColorBooster1_InGameInterface);
                Singleton<GameManager>.Instance.TutorialManagerRef.ShowInterfaceTutorial(this.gameObject.name, false);
            }
        }
        if (GameStatus.CurrentLevel == GameStatus.boosterUnlockLevel[3])
        {
            if (name == PopupNames.TutorialPopupNoImage.ToString())
            {
                Singleton<GameManager>.Instance.TutorialManagerRef.ActivateTutorial(TutorialManager.TutorialTypes.BombBooster1_InGameInterface);
                Singleton<GameManager>.Instance.TutorialManagerRef.ShowInterfaceTutorial(this.gameObject.name, false);
            }
        }
    }

    /// <summary>
    /// Takes one step per call, in priority order: animal unlock animation, goals panel, story or
    /// tutorial pop-up, then the final branch. Example: with an animal pending, goals and a story,
    /// the first call waits for onIntroAnimationDone. The next call loads GoalsPanel, whose close
    /// loads the tutorial pop-up, and the next close enables the buttons.
    /// </summary>
    private void LoadPopUps()
    {
        if (AnimalReadyToUnlock != -1)
        {
            // The chain resumes when the top part raises onIntroAnimationDone.
            LevelManager.Instance.TopPartController.MakeCharacterUnlockedAnimation(AnimalReadyToUnlock);
            AnimalReadyToUnlock = -1;
            HideBar();
            TopPartThumbleJungle.onIntroAnimationDone += LoadPopUps;
        }
        else if (HasGoals)
        {
            // Cleared before loading, so the call made when the panel closes moves on to the story
            // step.
            HasGoals = false;
            ShowBar();
            AssetsLoader.Load(PopupNames.GoalsPanel.ToString(), this);
        }
        else if (HasStory)
        {
            HasStory = false;
            // On these levels the story pop-up is skipped once the matching booster tutorial has
            // been used, and the chain goes on to the next step.
            if (GameStatus.CurrentLevel == GameStatus.boosterUnlockLevel[0] && Singleton<GameManager>.Instance.TutorialManagerRef.IsTutorialUsed(TutorialManager.TutorialTypes.ChrossBooster1_InGameInterface)) { LoadPopUps(); }
            else if (GameStatus.CurrentLevel == GameStatus.boosterUnlockLevel[1] && Singleton<GameManager>.Instance.TutorialManagerRef.IsTutorialUsed(TutorialManager.TutorialTypes.ShuffleBooster1_InGameInterface)) { LoadPopUps(); }
            else if (GameStatus.CurrentLevel == GameStatus.boosterUnlockLevel[2] && Singleton<GameManager>.Instance.TutorialManagerRef.IsTutorialUsed(TutorialManager.TutorialTypes.ColorBooster1_InGameInterface)) { LoadPopUps(); }
            else if (GameStatus.CurrentLevel == GameStatus.boosterUnlockLevel[3] && Singleton<GameManager>.Instance.TutorialManagerRef.IsTutorialUsed(TutorialManager.TutorialTypes.BombBooster1_InGameInterface)) { LoadPopUps(); }
            else
                AssetsLoader.Load(GameStatus.GetCorrectTutorialPopup(), this);
        }
        else
        {
            // The level tutorial is shown at most once. Then the menu or the out-of-moves pop-up
            // loads if its flag is set, and otherwise input is enabled.
            if (showTutorial)
            {
                showTutorial = false;
                Singleton<GameManager>.Instance.TutorialManagerRef.ShowLevelTutorial();
            }
            if (showInterfaceTutorial)
            {
                showInterfaceTutorial = false;
            }
            if (loadInGameMenu)
            {
                loadInGameMenu = false;
                AssetsLoader.Load(PopupNames.InGameMenuPopup.ToString(), this);
            }
            else if (loadOutOfMoves)
            {
                loadOutOfMoves = false;
                AssetsLoader.Load(PopupNames.OutOfMoves_Popup.ToString(), this);
            }
            else
            {
                EnableButtons();
            }
        }
    }
    /// <summary>
    /// Sets the flag that makes PopupIsActive use the afterTutorial key for this pop-up.
    /// </summary>
    public void LoadStoryPopup()
    {
        afterTutorial = true;
        AssetsLoader.Load(GameStatus.GetCorrectTutorialPopup(), this);
    }
    /// <summary>
    /// Sets the flag that makes PopupIsActive use the inGameTutorial key.
    /// </summary>
    public void LoadInGameTutorial()
    {
        inGameTutorial = true;
        AssetsLoader.Load(GameStatus.GetCorrectTutorialPopup(), this);
    }




    /// <summary>
    /// With 0 moves, input is disabled. At exactly 5 moves on an unfinished level, the counter
    /// turns red and a warning sound plays; nothing here resets the color.
    /// </summary>
    void UpdateMoves(int nr, bool completed)
    {
        if (nr == 0)
        {
            DisableButtons();
        }
        if (nr == 5 && !completed)
        {
            nrOfMovesText.color = Color.red;
            SoundLoader.AddFxSound(SoundNames.LowOnMoves, false);
        }
        nrOfMovesText.text = nr.ToString();
    }
    /// <summary>
    /// Returns the world position of the first CollectHoney goal's element, or Vector3.zero when
    /// the level has none.
    /// </summary>
    public Vector3 GetHoneyPosition()
    {
        for (int i = 0; i < LevelGoals.Count; i++)
        {
            if (LevelGoals[i].GetGoalType() == GoalType.CollectHoney)
            {
                return goals[i].animator.gameObject.transform.position;
            }
        }
        return Vector3.zero;
    }
    public Vector3 GetMovesPosition()
    {
        return nrOfMovesText.transform.position;
    }
    /// <summary>
    /// Runs on any goal update and redraws every counter. The matching goal and gem plays its Start
    /// animation; a value above 0 shows "xN", and 0 hides the text and shows the check mark.
    /// </summary>
    void UpdateInterface(GoalType goalType, GemObjects gemType)
    {
        for (int i = 0; i < LevelGoals.Count; i++)
        {
            if (LevelGoals[i].GetGoalType() == goalType && LevelGoals[i].GetGemType() == gemType)
            {
                goals[i].animator.SetTrigger("Start");
            }
            if (LevelGoals[i].GetValue() > 0)
            {
                goals[i].text.text = "x" + LevelGoals[i].GetValue().ToString();
            }
            else
            {
                goals[i].text.enabled = false;
                if (goals[i].checkMark.activeSelf == false)
                {
                    goals[i].checkMark.SetActive(true);
                }
            }
            // The enemy counter shows enemies left. UpdateGoals reruns only when the enemy count
            // changed, so the new enemy's sprite and colors appear.
            if (LevelGoals[i].GetGoalType() == GoalType.KillEnemy)
            {
                if (oldNrOfEnemies != GameStatus.NrOfEnemies)
                {
                    UpdateGoals();
                    oldNrOfEnemies = GameStatus.NrOfEnemies;
                }
                if (LevelGoals[i].GetValue() == 0)
                {
                    goals[i].text.enabled = false;
                    goals[i].checkMark.SetActive(true);
                    if (LevelGoals[i].GetGoalType() == GoalType.KillEnemy)
                    {
                        HideBar();
                    }
                }
                else
                {
                    goals[i].text.text = "x" + GameStatus.NrOfEnemies.ToString();
                }
                // Both bars show the fraction of damage done. With maxValue 200 and value 50, the
                // fill is 1 - 50/200 = 0.75; the cast makes the division floating point.
                lifeBar.fillAmount = 1f - (float)LevelGoals[i].GetValue() / LevelGoals[i].maxValue;
                lifeBarOver.fillAmount = 1f - (float)LevelGoals[i].GetValue() / LevelGoals[i].maxValue;
                if (goalType == GoalType.KillEnemy)
                {
                    ScoreUpdated(0);
                }
            }
        }
    }
    /// <summary>
    /// The value is pending damage. With 0, the text shows the remaining value; otherwise it shows
    /// "value/remaining". The life bar previews the hit, for example remaining 50, max 200 and
    /// value 80 give (50-80)/200 = -0.15, clamped to 0, so a fill of 1. The overlay bar keeps its
    /// 0.75 from UpdateInterface.
    /// </summary>
    void ScoreUpdated(int value)
    {
        if (value == 0)
        {
            currentDamage.text = LevelGoals[enemyGoal].GetValue().ToString();
        }
        else
        {
            currentDamage.text = value.ToString() + "/" + LevelGoals[enemyGoal].GetValue().ToString();
        }
        for (int i = 0; i < LevelGoals.Count; i++)
        {
            if (LevelGoals[i].GetGoalType() == GoalType.KillEnemy)
            {
                float currentFill = (float)(LevelGoals[i].GetValue() - value) / LevelGoals[i].maxValue;
                if (currentFill < 0)
                    currentFill = 0;
                lifeBar.fillAmount = 1f - currentFill;
            }
        }
    }
    public override void PerformClickActions(GameObject button)
    {
        base.PerformClickActions(button);
        if (button.name == AllButtons.MenuButton_InGameInterface.ToString())
        {
            TutorialManager.TriggerInterfaceTutorialDone();
            AssetsLoader.Load(PopupNames.InGameMenuPopup.ToString(), this);
        }
        // "Change_N" buttons: N is parsed after the underscore and stays 0 if parsing fails. With
        // no bomb selected for N, a floating text appears for 3 seconds. Every second Change click
        // reports the interface tutorial done.
        if (button.name.Contains("Change"))
        {
            int nr = 0;
            int.TryParse(button.name.Split('_')[1], out nr);
            if (GameStatus.SelectedBombs[nr] == -1)
            {
                GameObject fl = Instantiate(Resources.Load<GameObject>("Objects/Game_FloatingText"));
                fl.transform.SetParent(transform, false);
                Destroy(fl, 3f);
            }
            LevelManager.Instance.TopPartController.ChangeAnimal(nr);
            ActivateAnimalBomb(nr, nr, GameStatus.SelectedBombs[nr]);
            clicks++;
            if (clicks % 2 == 0)
            {
                TutorialManager.TriggerInterfaceTutorialDone();
            }
        }
        if (button.name.Contains("Booster"))
        {
            MakeBoosterPressAction(button);
        }
    }
    /// <summary>
    /// On a booster unlock level, starts that booster's second tutorial step and enables board
    /// input again. PopupWasClosed blocked input for the first booster.
    /// </summary>
    void MakeBoosterPressAction(GameObject button)
    {
        TutorialManager.TriggerInterfaceTutorialDone();
        if (GameStatus.CurrentLevel == GameStatus.boosterUnlockLevel[0])
        {
            Singleton<GameManager>.Instance.TutorialManagerRef.ActivateTutorial(TutorialManager.TutorialTypes.ChrossBooster2_InGameInterface);
            Singleton<GameManager>.Instance.TutorialManagerRef.ShowInterfaceTutorial(this.gameObject.name, false);
            Singleton<LevelManager>.Instance.ProcessUserInputRef.Enable();
        }
        if (GameStatus.CurrentLevel == GameStatus.boosterUnlockLevel[1])
        {
            Singleton<GameManager>.Instance.TutorialManagerRef.ActivateTutorial(TutorialManager.TutorialTypes.ShuffleBooster2_InGameInterface);
            Singleton<GameManager>.Instance.TutorialManagerRef.ShowInterfaceTutorial(this.gameObject.name, false);
            Singleton<LevelManager>.Instance.ProcessUserInputRef.Enable();
        }
        if (GameStatus.CurrentLevel == GameStatus.boosterUnlockLevel[2])
        {
            Singleton<GameManager>.Instance.TutorialManagerRef.ActivateTutorial(TutorialManager.TutorialTypes.ColorBooster2_InGameInterface);
            Singleton<GameManager>.Instance.TutorialManagerRef.ShowInterfaceTutorial(this.gameObject.name, false);
            Singleton<LevelManager>.Instance.ProcessUserInputRef.Enable();
        }
        if (GameStatus.CurrentLevel == GameStatus.boosterUnlockLevel[3])
        {
            Singleton<GameManager>.Instance.TutorialManagerRef.ActivateTutorial(TutorialManager.TutorialTypes.BombBooster2_InGameInterface);
            Singleton<GameManager>.Instance.TutorialManagerRef.ShowInterfaceTutorial(this.gameObject.name, false);
            Singleton<LevelManager>.Instance.ProcessUserInputRef.Enable();
        }

        int nr = 0;
        int.TryParse(button.name.Split('_')[1], out nr);
        // Pressing a different booster than the last one clears the selection, so the press
        // selects it instead of deselecting.
        if (nr != GameStatus.boosterIndex)
            boosterActivated = false;
        GameStatus.BoosterIndex = nr;
        Debug.Log("Make booster action " + nr);
        // A locked booster opens the info pop-up with boosterActivated set, so the unavailable
        // text is shown. With stock, the press toggles the selection and the highlight; with none
        // left, the shop pop-up opens.
        if (GameStatus.BoosterIsAvailable(nr) == false)
        {
            boosterActivated = true;
            Singleton<LevelManager>.Instance.ProcessUserInputRef.SelectBooster(false);
            Debug.Log("Booster unavailable");
            AssetsLoader.Load(PopupNames.Info_PopUp.ToString(), this);
        }
        else if (GameStatus.GetNrOfBoosters(nr) > 0)
        {
            if (boosterActivated)
            {
                boosterActivated = false;
                ChangeBoosterTexture(true, nr);
                Singleton<LevelManager>.Instance.ProcessUserInputRef.SelectBooster(false);
            }
            else
            {
                boosterActivated = true;
                ChangeBoosterTexture(false, nr);
                Singleton<LevelManager>.Instance.ProcessUserInputRef.SelectBooster(true);
            }
        }
        else
        {
            //load shop popup
            AssetsLoader.Load(PopupNames.ShopPopup_Boosters.ToString(), this);
        }
    }
    /// <summary>
    /// Clears the selection and all highlights, stores -1 for this booster through SetNrOfBoosters,
    /// and redraws its count.
    /// </summary>
    internal void BombUsed(int boosterIndex)
    {
        boosterActivated = false;
        ChangeBoosterTexture(true, 0);
        GameStatus.SetNrOfBoosters(boosterIndex, -1);
        boosterButtons[boosterIndex].UpdateText(GameStatus.GetNrOfBoosters(boosterIndex));
    }

    /// <summary>
    /// Resets every button to its normal texture, then highlights index only when isNormal is
    /// false, so only one booster is ever highlighted.
    /// </summary>
    void ChangeBoosterTexture(bool isNormal, int index)
    {
        for (int i = 0; i < boosterButtons.Length; i++)
        {
            boosterButtons[i].ChangeTexture(true);
        }
        if (isNormal == false)
        {
            boosterButtons[index].ChangeTexture(false);
        }
    }
    public void LevelFailedPopUp()
    {
        AssetsLoader.Load(PopupNames.OutOfMoves_Popup.ToString(), this);
    }

    public override void DisableButtons()
    {
        // Any exception from the board call is swallowed, so base.DisableButtons still runs.
        try
        {
            LevelManager.Instance.DisableBoardInput();
        }
        catch { }
        base.DisableButtons();
    }
    public override void EnableButtons()
    {
        LevelManager.Instance.EnableBoardInput();
        base.EnableButtons();
    }

    /// <summary>
    /// Also signals the hand animation as done, then unsubscribes every static handler added in
    /// Start or LoadPopUps.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        TutorialManager.TriggerAnimationHandDone();
        ActiveGoal.onGoalUpdated -= UpdateInterface;
        MovesManager.onOutOfMoves -= OutOfMoves;
        ScoreManager.onScoreUpdated -= ScoreUpdated;
        MovesManager.onNrOfMovesChanged -= UpdateMoves;
        TopPartThumbleJungle.onIntroAnimationDone -= LoadPopUps;
    }
}
