/*
 * Toggles each ordered VisualUpgrades entry's add and replace objects by comparing its index to
 * the chosen level.
 */
using UnityEngine;

public class MonsterUpgradeScript : MonoBehaviour
{
  public VisualUpgrades[] visualUpgrades;

  public void SetVisualUpgrade(int upgradeNumber)
  {
    // The passes run higher, then lower, then current, so an object shared by entries ends as the
    // current level sets it; at level 2 of four, entry 3 is all off, 0 and 1 show adds only, and 2
    // shows everything.
    for (int i = 0; i < this.visualUpgrades.Length; ++i)
    {
      if (i > upgradeNumber)
        MonsterUpgradeScript.SetUpgradeObjects(this.visualUpgrades[i], false, false);
    }
    for (int i = 0; i < this.visualUpgrades.Length; ++i)
    {
      if (i < upgradeNumber)
        MonsterUpgradeScript.SetUpgradeObjects(this.visualUpgrades[i], true, false);
    }
    for (int i = 0; i < this.visualUpgrades.Length; ++i)
    {
      if (i == upgradeNumber)
        MonsterUpgradeScript.SetUpgradeObjects(this.visualUpgrades[i], true, true);
    }
  }

  private static void SetUpgradeObjects(VisualUpgrades upgrade, bool addedActive, bool replacedActive)
  {
    foreach (GameObject added in upgrade.objectsToAdd)
      added.SetActive(addedActive);
    foreach (GameObject replaced in upgrade.objectsToReplace)
      replaced.SetActive(replacedActive);
  }
}
