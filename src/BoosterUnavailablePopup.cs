/*
 * Tells the player a booster is unavailable. Start routes input to the scene camera and puts
 * character prefab 2 into the holder. The popup closes after six seconds or on any click.
 * ClosePopup cancels the pending timer so the timed Close does not fire again after a manual
 * close.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoosterUnavailablePopup : GenericPopup {
	public Transform characterImageHolder;
	public Text storyText;
	public override void Start () {
		base.Start ();
		UserInputManager.SetInputCamera (CameraManager.SceneCamera);
		GameObject slot=Instantiate(Resources.Load<GameObject>("CharacterPopup/Character"+2));
		slot.transform.SetParent(characterImageHolder,false);
		
		Invoke("Close",6);
	}
	public override void PerformClickActionsPopup (GameObject button)
	{
		base.PerformClickActionsPopup (button);
		ClosePopup();
	}
	void Close(){
		ClosePopup();
	}
	public override void ClosePopup (bool _enableInterface=true, UnityEngine.Events.UnityAction actionWhenPopupCLoses=null)
	{
		base.ClosePopup (_enableInterface,actionWhenPopupCLoses);
		CancelInvoke();
	}

	public override void SetText (string text, string text2)
	{
		storyText.gameObject.SetActive(true);
		// The localized text is followed by the one-based booster number, so BoosterIndex 0 shows
		// "1".
		storyText.text=Singleton<GameManager>.Instance.TextLoader.GetText(text)+(GameStatus.BoosterIndex+1);

	}
}
