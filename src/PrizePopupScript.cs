/*
 * Only holds references to a prize popup's images, texts and character positions; it has no
 * methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrizePopupScript : MonoBehaviour
{
  public GameObject spinTheWheelPuzzles;
  public Transform puzzlePiecesHolder;
  public Image popupImage;
  public Text popupPrizeText;
  public Text characterName;
  public Image bombImage;
  public Text bonusDamageText;
  public Text damageText;
  public Text wonMessage;
  public Transform[] characterPosition;
}
