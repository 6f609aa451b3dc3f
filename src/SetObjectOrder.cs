/*
 * Applies the set sorting layer and order to the attached Renderer at Start, in the editor too
 * because of ExecuteInEditMode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetObjectOrder : MonoBehaviour
{
  public string sortingLayerName;
  public int orderInLayer;
  public bool showSettings;

  private void Start()
  {
    Renderer objectRenderer = this.GetComponent<Renderer>();
    objectRenderer.sortingLayerName = this.sortingLayerName;
    this.GetComponent<Renderer>().sortingOrder = this.orderInLayer;
  }
}
