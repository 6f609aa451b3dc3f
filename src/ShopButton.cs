/*
 * Only holds references to one shop entry's images, texts, markers and animator; it has no
 * methods.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class ShopButton : MonoBehaviour
{
  public Image largeImage;
  public Image coinImage;
  public Text coinText;
  public Text nameText;
  public Text buttonText;
  public Image buyImage;
  public GameObject button;
  public GameObject redBand;
  public GameObject redCircle;
  public Animator animator;
}
