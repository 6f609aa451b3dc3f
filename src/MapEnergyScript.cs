/*
 * Writes the per-level energy from the game status into the text once, on Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapEnergyScript : MonoBehaviour
{
  public Text energyText;

  private void Start()
  {
    this.energyText.text = GameManager.Instance.GameStatus.EnergyPerLevel.ToString();
  }
}
