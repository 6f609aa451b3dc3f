using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Keeps which tutorial is active and which were shown, and shows their pointing hands. A tutorial
/// is shown once; the hand goes when its step is reported done.
/// </summary>
public class TutorialManager
{
    public enum TutorialTypes
    {
        ChrossBooster1_InGameInterface,
        ChrossBooster2_InGameInterface,
        ShuffleBooster1_InGameInterface,
        ShuffleBooster2_InGameInterface,
        ColorBooster1_InGameInterface,
        ColorBooster2_InGameInterface,
        BombBooster1_InGameInterface,
        BombBooster2_InGameInterface,
        CharacterSelect_Upgrade,
        UpgradeButton_Upgrade
    }

    public static event UnityAction onInterfaceTutorialDone;
    public static event UnityAction onAnimationHandDone;

    private readonly List<TutorialTypes> usedTutorials = new List<TutorialTypes>();
    private TutorialTypes activeTutorial;
    private bool tutorialIsActive;
    private GameObject hand;

    public TutorialManager()
    {
        onInterfaceTutorialDone += StepDone;
        onAnimationHandDone += StepDone;
    }

    public static void TriggerInterfaceTutorialDone()
    {
        if (onInterfaceTutorialDone != null)
        {
            onInterfaceTutorialDone();
        }
    }

    public static void TriggerAnimationHandDone()
    {
        if (onAnimationHandDone != null)
        {
            onAnimationHandDone();
        }
    }

    public void ActivateTutorial(TutorialTypes tutorial)
    {
        if (!usedTutorials.Contains(tutorial))
        {
            activeTutorial = tutorial;
            tutorialIsActive = true;
        }
    }

    public bool IsTutorialActive(TutorialTypes tutorial)
    {
        return tutorialIsActive && activeTutorial == tutorial;
    }

    public bool IsTutorialUsed(TutorialTypes tutorial)
    {
        return usedTutorials.Contains(tutorial);
    }

    /// <summary>
    /// Shows the active tutorial on the named interface, with a hand when showHand.
    /// </summary>
    public void ShowInterfaceTutorial(string interfaceName, bool showHand)
    {
        if (!tutorialIsActive)
        {
            return;
        }
        usedTutorials.Add(activeTutorial);
        if (showHand)
        {
            ShowInterfaceHand(interfaceName);
        }
    }

    public void ShowInterfaceHand(string interfaceName)
    {
        ShowHand("Tutorials/Hand", GameObject.Find(interfaceName));
    }

    /// <summary>
    /// The hand that draws step animationStep of the board tutorial with that index.
    /// </summary>
    public void LoadAniamtionHand(int index, int animationStep)
    {
        ShowHand("Tutorials/AnimationHand" + index + "_" + animationStep, null);
    }

    /// <summary>
    /// Opens the level's tutorial popup, when the level has one.
    /// </summary>
    public void ShowLevelTutorial()
    {
        if (Singleton<GameManager>.Instance.GameStatus.CurrentSettings.animalChangeTutorial)
        {
            AssetsLoader.Load("AnimalChangeTutorial", Singleton<LevelManager>.Instance.inGameInterfaceController);
        }
    }

    private void ShowHand(string prefab, GameObject owner)
    {
        RemoveHand();
        hand = Object.Instantiate(Resources.Load<GameObject>(prefab));
        if (owner != null)
        {
            hand.transform.SetParent(owner.transform, false);
        }
    }

    private void StepDone()
    {
        tutorialIsActive = false;
        RemoveHand();
    }

    private void RemoveHand()
    {
        if (hand != null)
        {
            Object.Destroy(hand);
        }
    }
}
