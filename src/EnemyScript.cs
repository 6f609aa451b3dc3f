/*
 * Enables the enemy at a far world position, then after the frame ends moves it to its parent's
 * origin.
 */
using System.Collections;
using UnityEngine;

public class EnemyScript : MonoBehaviour
{
  public GameObject[] intermediaryStates;

  public void Activate()
  {
    this.gameObject.transform.position = new Vector3(1000f, 1000f, 1000f);
    this.gameObject.SetActive(true);
    this.StartCoroutine(this.PositionateObject());
  }

  private IEnumerator PositionateObject()
  {
    yield return new WaitForEndOfFrame();
    this.gameObject.transform.localPosition = Vector3.zero;
  }

  public void UpdateBody(int index)
  {
    // Stages up to index inclusive are shown: with four stages, index 1 shows stages 0 and 1;
    // index -1 hides all.
    for (int i = 0; i < this.intermediaryStates.Length; ++i)
    {
      if (i <= index)
        this.intermediaryStates[i].SetActive(true);
      else
        this.intermediaryStates[i].SetActive(false);
    }
  }
}
