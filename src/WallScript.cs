/*
 * Shows wall damage: at zero life it enables every wall part and hides the sprite, otherwise it
 * swaps the sprite and spawns a short-lived poof effect.
 */
using System;
using UnityEngine;

public class WallScript : MonoBehaviour
{
  public GameObject[] wallParts;
  public SpriteRenderer spriteRenderer;
  public Sprite[] states;

  public void StartAnimation(int life)
  {
    if (life == 0)
    {
      foreach (GameObject wallPart in this.wallParts)
        wallPart.SetActive(true);
      this.spriteRenderer.gameObject.SetActive(false);
    }
    else
    {
      if (this.states.Length > 0)
        this.spriteRenderer.sprite = this.states[life - 1];
      GameObject poof = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Objects/Poof_Bomb_Box"));
      poof.transform.position = this.gameObject.transform.position;
      UnityEngine.Object.Destroy(poof, 3f);
    }
  }
}
