/*
 * Plays the level intro and advances on clicks. A click before the "Intro" state ends fires the
 * Clicked trigger; a later click closes the intro through CloseIntro.
 */
using UnityEngine;
using UnityEngine.UI;

public class Intro : MonoBehaviour
{
    public Animator anim;
    /// <summary>
    /// Set once the Intro state finishes or is skipped by a click.
    /// </summary>
    private bool lastFrame;

    private void Start()
    {
        UserInputManager.onButtonUp += Clicked;
        AnimatorManager.onDoneAnimation += AnimationDone;
    }
    private void AnimationDone(AnimatorStateInfo stateinfo)
    {
        if (stateinfo.IsName("Intro"))
        {
            lastFrame = true;
        }
    }
    private void Clicked(GameObject button)
    {
        if (!lastFrame)
        {
            anim.SetTrigger("Clicked");
            lastFrame = true;
        }
        else
        {
            LevelManager.Instance.inGameInterfaceController.CloseIntro();
        }
    }
    private void OnDestroy()
    {
        UserInputManager.onButtonUp -= Clicked;
        AnimatorManager.onDoneAnimation -= AnimationDone;
    }
}
