/*
 * Writes one value to both text meshes, then destroys the object three seconds later.
 */
using System;
using UnityEngine;

public class RewardDiamondScript : MonoBehaviour
{
  public TextMesh text1;
  public TextMesh text2;

  public void SetText(int value)
  {
    this.text1.text = value.ToString();
    this.text2.text = value.ToString();
    UnityEngine.Object.Destroy(this.gameObject, 3f);
  }
}
