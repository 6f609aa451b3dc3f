/*
 * Runs a tutorial popup for the two characters of the current animal color. Start plays the entry
 * animation, points the tutorial hand at the parent interface, loads both character sprites and
 * sets the localized text. When the interface tutorial reports done, Close unsubscribes itself and
 * runs the exit animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimalChangeTutorial : GenericPopup {
	public Image character1;
	public Image character2;
	public Text text;

	public override void Start ()
	{
		canvasGroup = GetComponent<CanvasGroup> ();
		AnimatorManager.onDoneAnimation += LoadingAnimationDone;
		gameObject.GetComponent<Animator> ().SetTrigger ("StartAnimation");
		Debug.Log ("PARINTE " + parent.name);
		Singleton<GameManager>.Instance.TutorialManagerRef.ShowInterfaceHand (parent.name);
		TutorialManager.onInterfaceTutorialDone += Close;
		// The path is "Characters/Character" plus the color, then "_0" or "_1" for the first or
		// second character of that color, then "_u0" for the base upgrade look.
		character1.sprite=Resources.Load<Sprite>("Characters/Character"+GameStatusTracker.animalColor+"_0_u0");
		character2.sprite=Resources.Load<Sprite>("Characters/Character"+GameStatusTracker.animalColor+"_1_u0");

		text.text=Singleton<GameManager>.Instance.TextLoader.GetText(TextIds.characterChangeTutorial_id.ToString());

	}
	void Close ()
	{
		TutorialManager.onInterfaceTutorialDone-=Close;
		ClosePopup ();
	}

	/// <summary>
	/// Does not call the base ClosePopup; it stores the flag and leaves the rest to
	/// EndAnimationDone, which runs when the "EndAnimation" state finishes.
	/// </summary>
	public override void ClosePopup (bool _enableInterface=true, UnityEngine.Events.UnityAction actionWhenPopupCLoses=null)
	{
		DisablePopup ();
		enableInterface = _enableInterface;
		AnimatorManager.onDoneAnimation += EndAnimationDone;
		gameObject.GetComponent<Animator> ().SetTrigger ("EndAnimation");
		
		SoundLoader.AddFxSound (SoundNames.PopUpOut, false);

	}
}
