using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Sits on the states of the game's animator controllers and reports each state that has finished.
/// </summary>
public class AnimatorManager : StateMachineBehaviour
{
    public static event UnityAction<AnimatorStateInfo> onDoneAnimation;

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (onDoneAnimation != null)
        {
            onDoneAnimation(stateInfo);
        }
    }
}
