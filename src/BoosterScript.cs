/*
 * Drives one booster slot's look: a highlight toggle, locked or unlocked backgrounds, and the
 * available-count text with a plus marker shown at zero.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BoosterScript : MonoBehaviour
{
  public Sprite normal;
  public Sprite locked;
  public GameObject selected;
  public Image bg;
  public Text levelText;
  public Text availableBoosters;
  public GameObject plus;

  public void ChangeTexture(bool isNormal)
  {
    if (isNormal)
      this.selected.SetActive(false);
    else
      this.selected.SetActive(true);
  }

  /// <summary>
  /// Shows the locked sprite, hides the count text's parent, and writes the level one-based, so
  /// level 0 shows "1".
  /// </summary>
  public void Lock(int level)
  {
    this.bg.sprite = this.locked;
    this.availableBoosters.transform.parent.gameObject.SetActive(false);
    if (this.levelText == null)
      return;
    this.levelText.text = (level + 1).ToString();
  }

  public void Unlock()
  {
    this.bg.sprite = this.normal;
    this.availableBoosters.transform.parent.gameObject.SetActive(true);
    this.levelText.text = string.Empty;
  }

  public void UpdateText(int nr)
  {
    // A count of zero shows the plus object; any other count hides it.
    if (nr == 0)
      this.plus.SetActive(true);
    else
      this.plus.SetActive(false);
    this.availableBoosters.text = nr.ToString();
  }
}
