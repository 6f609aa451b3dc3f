/*
 * Shows a fruit next to its bomb sprite, then resumes the top part's intro and destroys itself
 * after four seconds or on any click.
 */
using UnityEngine;
using UnityEngine.UI;

public class BombPopup : GenericPopup {
	public Image bomb;
	public Image fruit;
	public override void Start () {
		canvasGroup = GetComponent<CanvasGroup> ();
		EnablePopup ();
		Invoke ("ForceClose", 4);
	}
	public void UpdateImages(int nr){
		fruit.sprite=GameSettings.Instance.normalGems[nr];
		// The bomb sprite is picked first by gem index, then by the bomb type's enum value.
		bomb.sprite=GameSettings.Instance.bombTextures[nr].type[(int)GameStatus.GetBomb(nr).type];
	}
	public override void PerformClickActionsPopup (GameObject button)
	{

		ForceClose ();
	}

	void ForceClose(){
		// Stops the pending timed call so a click-triggered close is not followed by a second
		// ForceClose.
		CancelInvoke ();
		Singleton<LevelManager>.Instance.TopPartController.ContinueIntro();
		Destroy (gameObject);
	}
}
