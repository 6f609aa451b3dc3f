/*
 * Turns separate tween settings into an iTween argument table and starts one of iTween's move,
 * scale or rotate tweens, or a value tween, on a GameObject; the class keeps no state, so each
 * call stands alone.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Starts iTween tweens from plain arguments.
/// </summary>
public class TweenManager
{
    public void MakeTween(MoveTween tweenType, GameObject target, float x, float y, float z, float time, iTween.EaseType easeType, bool isLocal, string onComplete, GameObject onCompleteTarget, float delay, string onCompleteParams)
    {
        // x, y and z are passed for every tween type, so rotate tweens read them as angles and
        // scale tweens as a scale.
        Hashtable args = iTween.Hash("x", x, "y", y, "z", z, "time", time, "easetype", easeType, "islocal", isLocal, "delay", delay);
        if (!string.IsNullOrEmpty(onComplete))
        {
            args["oncomplete"] = onComplete;
            if (onCompleteTarget != null)
            {
                // Left out when null, in which case iTween sends the completion message to the
                // tweened object.
                args["oncompletetarget"] = onCompleteTarget;
            }
        }
        if (!string.IsNullOrEmpty(onCompleteParams))
        {
            args["oncompleteparams"] = onCompleteParams;
        }
        // A tween type with no case here starts nothing.
        switch (tweenType)
        {
            case MoveTween.MoveTo: iTween.MoveTo(target, args); break;
            case MoveTween.ScaleTo: iTween.ScaleTo(target, args); break;
            case MoveTween.MoveFrom: iTween.MoveFrom(target, args); break;
            case MoveTween.ScaleFrom: iTween.ScaleFrom(target, args); break;
            case MoveTween.RotateTo: iTween.RotateTo(target, args); break;
            case MoveTween.RotateFrom: iTween.RotateFrom(target, args); break;
            case MoveTween.RotateBy: iTween.RotateBy(target, args); break;
        }
    }

    /// <summary>
    /// Counts from one value to another over time, sending each value to onUpdate on the target.
    /// </summary>
    public void ValueTo(GameObject target, float from, float to, float time, string onUpdate)
    {
        iTween.ValueTo(target, iTween.Hash("from", from, "to", to, "time", time, "onupdate", onUpdate));
    }
}
