/*
 * Hides the life object, optionally zeroes particle emission, and starts a two-second tween from
 * zero to the value; OnUpdate writes truncated values, 7.9 as "7", to both meshes.
 */
using UnityEngine;

public class TreasureChestScript : MonoBehaviour
{
  public TextMesh text;
  public TextMesh shadow;
  public ParticleSystem ps;
  public GameObject life;
  private int originalValue;
  private const int max = 10;

  public void AnimateText(int value, bool reward)
  {
    this.life.SetActive(false);
    if (reward)
    {
      ParticleSystem.EmissionModule emission = this.ps.emission;
      // MinMaxCurve is a struct copy, so the edited curve must be assigned back to take effect.
      ParticleSystem.MinMaxCurve rateOverTime = emission.rateOverTime;
      rateOverTime.constantMax = 0.0f;
      emission.rateOverTime = rateOverTime;
    }
    this.originalValue = value;
    new TweenManager().ValueTo(this.text.transform.parent.parent.gameObject, 0.0f, value, 2f, "OnUpdate");
  }

  private void OnUpdate(float value)
  {
    this.text.text = ((int) value).ToString();
    this.shadow.text = ((int) value).ToString();
  }
}
