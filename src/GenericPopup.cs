using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Base of the game's popups. It opens over its parent interface (disabling it), plays its
/// StartAnimation and then takes the presses of its own buttons. ClosePopup plays EndAnimation,
/// then gives control back: the parent is told (and re-enabled) when enableInterface, the given
/// action runs, and the popup is destroyed. A popup with no script of its own closes on any of its
/// buttons; the out-of-moves button closes it and ends the level as failed.
/// </summary>
public class GenericPopup : GenericInterfaceController
{
    public GenericInterfaceController parent;
    protected bool enableInterface = true;
    private UnityAction actionWhenClosed;

    public override void Start()
    {
        canvasGroup = GetComponent<CanvasGroup>();
        if (parent != null)
        {
            parent.PopupIsActive(this);
        }
        AnimatorManager.onDoneAnimation += LoadingAnimationDone;
        GetComponent<Animator>().SetTrigger("StartAnimation");
        SoundLoader.AddFxSound(SoundNames.PopUpIn, false);
    }

    public virtual void LoadingAnimationDone(AnimatorStateInfo stateinfo)
    {
        if (stateinfo.IsName("StartAnimation"))
        {
            AnimatorManager.onDoneAnimation -= LoadingAnimationDone;
            EnablePopup();
        }
    }

    public virtual void EnablePopup()
    {
        EnableButtons();
    }

    public virtual void DisablePopup()
    {
        DisableButtons();
    }

    public override void PerformClickActions(GameObject button)
    {
        base.PerformClickActions(button);
        PerformClickActionsPopup(button);
    }

    public virtual void PerformClickActionsPopup(GameObject button)
    {
        if (button.name == AllButtons.EndGame_OutOfMoves.ToString())
        {
            ClosePopup(false, Singleton<LevelManager>.Instance.LevelFailed);
        }
        else if (GetType() == typeof(GenericPopup))
        {
            ClosePopup();
        }
    }

    public virtual void ClosePopup(bool _enableInterface = true, UnityAction actionWhenPopupCLoses = null)
    {
        DisablePopup();
        enableInterface = _enableInterface;
        actionWhenClosed = actionWhenPopupCLoses;
        AnimatorManager.onDoneAnimation += EndAnimationDone;
        GetComponent<Animator>().SetTrigger("EndAnimation");
        SoundLoader.AddFxSound(SoundNames.PopUpOut, false);
    }

    public virtual void EndAnimationDone(AnimatorStateInfo stateinfo)
    {
        if (!stateinfo.IsName("EndAnimation"))
        {
            return;
        }
        AnimatorManager.onDoneAnimation -= EndAnimationDone;
        if (enableInterface && parent != null)
        {
            parent.PopupWasClosed(name.Replace("(Clone)", string.Empty));
        }
        if (actionWhenClosed != null)
        {
            actionWhenClosed();
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Shows the texts of the ids, the second on a line of its own, in the popup's child named
    /// StoryText; a popup without one shows none.
    /// </summary>
    public virtual void SetText(string text, string text2)
    {
        Transform storyText = transform.FindChild("StoryText");
        if (storyText != null)
        {
            TextLoader texts = Singleton<GameManager>.Instance.TextLoader;
            storyText.GetComponent<Text>().text = texts.GetText(text) + (text2 == string.Empty ? string.Empty : "\n" + texts.GetText(text2));
        }
    }

    /// <summary>
    /// Shows the current level's story picture in the popup's child named Image.
    /// </summary>
    public virtual void SetImage()
    {
        Transform image = transform.FindChild("Image");
        if (image != null)
        {
            image.GetComponent<Image>().sprite = Resources.Load<Sprite>("Story/Level" + GameStatus.CurrentLevel);
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        AnimatorManager.onDoneAnimation -= LoadingAnimationDone;
        AnimatorManager.onDoneAnimation -= EndAnimationDone;
    }
}
