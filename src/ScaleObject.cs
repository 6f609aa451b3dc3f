/*
 * Rescales the object once at Start by the screen's width-to-height ratio times a fixed factor, on
 * the axes scaleType selects.
 */
using UnityEngine;

public class ScaleObject : MonoBehaviour
{
  private float dim2;
  public ScaleType scaleType;

  private void Start()
  {
    float dim1 = (float) Screen.width / Screen.height;
    // A 1080 by 1920 screen gives 0.5625 times 1.7777778, so z is about 1; a 1200 by 1920 screen
    // gives about 1.11.
    this.dim2 = Screen.width <= Screen.height ? 1.7777778f : 0.5625f;
    float z = dim1 * this.dim2;
    if (this.scaleType == ScaleType.Horizontal)
      this.transform.localScale = new Vector3(z, this.transform.localScale.y, this.transform.localScale.z);
    if (this.scaleType == ScaleType.Vertical)
      this.transform.localScale = new Vector3(this.transform.localScale.x, z, this.transform.localScale.z);
    if (this.scaleType != ScaleType.Both)
      return;
    this.transform.localScale = new Vector3(z, z, this.transform.localScale.z);
  }
}
