/*
 * Only holds references to one reward box's texts, images, sprites and holders; it has no methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardBoxComponent : MonoBehaviour
{
  public Text dayText;
  public Text openTime;
  public GameObject lockPicture;
  public GameObject bifa;
  public GameObject sunshine;
  public Transform[] boxHolders;
  public Sprite[] boxOpen;
  public Sprite oldTexture;
  public Image bg;
  public Image border;
}
