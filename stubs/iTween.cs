// Stand-in for the iTween asset: a tween moves, scales or rotates its target (or counts a value,
// reported through "onupdate") to the target value over "time" seconds of the frame clock, after
// "delay", then sends "oncomplete" to "oncompletetarget" (or the target). Easing is not applied.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInExpo, easeOutExpo, easeOutElastic, easeOutBack }

    private string property;
    private bool isLocal;
    private Vector3 from, to;
    private float fromValue, toValue;
    private float time, delay, elapsed;
    private string onUpdate, onComplete;
    private GameObject updateTarget, completeTarget;
    private object completeParams;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "position", false); }
    public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, "position", true); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", false); }
    public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, "scale", true); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotation", false); }
    public static void RotateFrom(GameObject target, Hashtable args) { Launch(target, args, "rotation", true); }
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, "rotateby", false); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value", false); }

    private static float Number(Hashtable args, string key, float fallback)
    {
        return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : fallback;
    }

    /// <summary>
    /// Only the keys read below have any effect; iTween's own "speed", "looptype", "onstart" and
    /// "position" arguments are ignored by this stub.
    /// </summary>
    private static void Launch(GameObject target, Hashtable args, string property, bool reverse)
    {
        var tween = target.AddComponent<iTween>();
        tween.property = property;
        tween.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
        tween.time = Number(args, "time", 1f);
        tween.delay = Number(args, "delay", 0f);
        tween.onUpdate = args["onupdate"] as string;
        tween.onComplete = args["oncomplete"] as string;
        tween.updateTarget = args["onupdatetarget"] as GameObject ?? target;
        tween.completeTarget = args["oncompletetarget"] as GameObject ?? target;
        tween.completeParams = args["oncompleteparams"];
        if (property == "value")
        {
            tween.fromValue = Number(args, "from", 0f);
            tween.toValue = Number(args, "to", 0f);
            return;
        }
        Vector3 now = tween.Read();
        Vector3 given = new Vector3(Number(args, "x", now.x), Number(args, "y", now.y), Number(args, "z", now.z));
        if (property == "rotateby")
        {
            given = now + given * 360f;
            tween.property = "rotation";
        }
        tween.from = reverse ? given : now;
        tween.to = reverse ? now : given;
        if (reverse) tween.Write(given);
    }

    private Vector3 Read()
    {
        if (property == "scale") return transform.localScale;
        // Rotation always reads and writes local Euler angles whatever "islocal" says, whereas
        // iTween rotates in world space unless "islocal" is true.
        if (property == "rotation") return transform.localEulerAngles;
        return isLocal ? transform.localPosition : transform.position;
    }

    private void Write(Vector3 v)
    {
        if (property == "scale") transform.localScale = v;
        else if (property == "rotation") transform.localEulerAngles = v;
        else if (isLocal) transform.localPosition = v;
        else transform.position = v;
    }

    private void Update()
    {
        if (delay > 0f) { delay -= Time.deltaTime; return; }
        elapsed += Time.deltaTime;
        float t = time <= 0f ? 1f : Mathf.Clamp01(elapsed / time);
        if (property == "value")
        {
            if (onUpdate != null) updateTarget.SendMessage(onUpdate, Mathf.Lerp(fromValue, toValue, t), SendMessageOptions.DontRequireReceiver);
        }
        else Write(Vector3.Lerp(from, to, t));
        if (t < 1f) return;
        enabled = false;
        Destroy(this);
        if (onComplete != null && completeTarget != null) completeTarget.SendMessage(onComplete, completeParams, SendMessageOptions.DontRequireReceiver);
    }
}
