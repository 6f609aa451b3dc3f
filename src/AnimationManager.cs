using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the board's animations: triggers on each object's animator, the markers on cells a bomb
/// will hit, collected objects flying off, and objects falling into their new cells.
/// </summary>
public class AnimationManager : MonoBehaviour
{
    /// <summary>
    /// The columns that lost an object in the current move; each new touch clears them, and so does
    /// the refill.
    /// </summary>
    public static bool[] uniqueColumns = new bool[0];
    public float fallTime = 0.3f;

    private static Animator AnimatorOf(GameObject obj)
    {
        return obj.transform.GetChild(0).GetChild(0).GetComponent<Animator>();
    }

    public void MakeIdleAnimation(GameObject gem, int index)
    {
        AnimatorOf(gem).SetTrigger("Idle" + index);
    }

    public GameObject MakeBombAnimation(Vector3 position)
    {
        GameObject marker = Instantiate(Resources.Load<GameObject>("Objects/BombMarker"));
        marker.tag = "Circle";
        marker.transform.position = position;
        return marker;
    }

    public void SelectObjectAnimation(GameObject gem)
    {
        AnimatorOf(gem).SetTrigger("Selected");
        gem.GetComponent<LevelObject>().spriteRenderer.sprite = Resources.Load<Sprite>("Textures/Objects/" + gem.name + "_selected");
    }

    public void GemInChainIdleAnimation(GameObject gem, int chainLength)
    {
        AnimatorOf(gem).SetTrigger("GemInChainIdle");
    }

    public void MakeFifthElementAnimation(GameObject gem)
    {
        AnimatorOf(gem).SetTrigger("FifthElement");
    }

    public void GenerateBombAnimation(GameObject gem)
    {
        AnimatorOf(gem).SetTrigger("GenerateBomb");
    }

    public void GemCollectedWithBombAnimation(GameObject gem)
    {
        AnimatorOf(gem).SetTrigger("BombHit");
    }

    /// <summary>
    /// The object leaves its cell, which counts as empty from now on, and flies to the top part.
    /// </summary>
    public void CollectObjectAnimation(GameObject obj, int color)
    {
        Singleton<LevelManager>.Instance.ObjectsManager.SetEmpty(obj);
        AnimatorOf(obj).SetTrigger("Collected");
        FlyAway(obj, Singleton<LevelManager>.Instance.TopPartController.transform.position);
    }

    public void HoneyCollectedAnimation(GameObject honey)
    {
        FlyAway(honey, Singleton<LevelManager>.Instance.inGameInterfaceController.GetHoneyPosition());
    }

    private void FlyAway(GameObject obj, Vector3 target)
    {
        float time = GameSettings.Instance.objectsGoTo3DSpaceTime;
        new TweenManager().MakeTween(MoveTween.MoveTo, obj, target.x, target.y, target.z, time, iTween.EaseType.easeInExpo, false, string.Empty, null, 0f, string.Empty);
        StartCoroutine(Hide(obj, time));
    }

    private IEnumerator Hide(GameObject obj, float time)
    {
        yield return new WaitForSeconds(time);
        if (obj != null)
        {
            obj.SetActive(false);
        }
    }

    public void FallAnimation(GameObject obj, Vector3 cellPosition)
    {
        if (obj.transform.localPosition != cellPosition)
        {
            new TweenManager().MakeTween(MoveTween.MoveTo, obj, cellPosition.x, cellPosition.y, cellPosition.z, fallTime, iTween.EaseType.easeOutBack, true, string.Empty, null, 0f, string.Empty);
        }
    }
}
