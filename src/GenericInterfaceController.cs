using UnityEngine;

/// <summary>
/// Base of the game's interfaces: while enabled it takes the button presses that UserInputManager
/// reports for buttons inside it and hands them to PerformClickActions. A popup opened over it
/// disables it until the popup is closed.
/// </summary>
public class GenericInterfaceController : MonoBehaviour
{
    protected CanvasGroup canvasGroup;
    private bool buttonsEnabled;

    protected GameStatusTracker GameStatus
    {
        get { return Singleton<GameManager>.Instance.GameStatus; }
    }

    protected SoundLoaderManager SoundLoader
    {
        get { return Singleton<GameManager>.Instance.SoundLoader; }
    }

    public virtual void Start()
    {
        canvasGroup = GetComponent<CanvasGroup>();
        ListenForInterfaceWasLoadedEvent();
        EnableAnimation();
    }

    /// <summary>
    /// Shows the interface; it takes input from then on.
    /// </summary>
    public virtual void EnableAnimation()
    {
        EnableButtons();
    }

    public virtual void ListenForInterfaceWasLoadedEvent()
    {
        AssetsLoaderManager.onInterfaceWasLoaded += AllWasLoaded;
    }

    public virtual void AllWasLoaded()
    {
        AssetsLoaderManager.onInterfaceWasLoaded -= AllWasLoaded;
    }

    public virtual void EnableButtons()
    {
        if (!buttonsEnabled)
        {
            UserInputManager.onButtonUp += ButtonUp;
            buttonsEnabled = true;
        }
        if (canvasGroup != null)
        {
            canvasGroup.interactable = true;
        }
    }

    public virtual void DisableButtons()
    {
        StopListening();
        if (canvasGroup != null)
        {
            canvasGroup.interactable = false;
        }
    }

    private void StopListening()
    {
        UserInputManager.onButtonUp -= ButtonUp;
        buttonsEnabled = false;
    }

    private void ButtonUp(GameObject button)
    {
        if (button.transform.IsChildOf(transform))
        {
            PerformClickActions(button);
        }
    }

    public virtual void PerformClickActions(GameObject button)
    {
        SoundLoader.AddFxSound(SoundNames.ButtonClick, false);
    }

    public virtual void PopupIsActive(GenericPopup popupScript)
    {
        DisableButtons();
    }

    public virtual void PopupWasClosed(string name)
    {
        EnableButtons();
    }

    public virtual void OnDestroy()
    {
        StopListening();
        AssetsLoaderManager.onInterfaceWasLoaded -= AllWasLoaded;
    }
}
