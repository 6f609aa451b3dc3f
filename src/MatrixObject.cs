/*
 * Plain data pairing a prefab with an integer value.
 */
using UnityEngine;

public class MatrixObject
{
  public GameObject prefab;
  public int value;
}
