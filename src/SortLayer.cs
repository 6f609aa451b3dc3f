/*
 * Applies a sorting layer and order to the Renderer at Start, skipping both when no layer name is
 * set.
 */
using UnityEngine;

public class SortLayer : MonoBehaviour
{
  public int orderInLayer;
  public string sortingLayerName = string.Empty;

  private void Start()
  {
    if (this.sortingLayerName == string.Empty)
      return;
    this.GetComponent<Renderer>().sortingLayerName = this.sortingLayerName;
    this.GetComponent<Renderer>().sortingOrder = this.orderInLayer;
  }

  private void Update()
  {
  }
}
