using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// The bar over the map: the player's coins and diamonds, and the buttons that open the upgrades
/// popup and the coin and diamond shops.
/// </summary>
public class TopInterfaceController : GenericInterfaceController
{
    public Text coinsText;
    public Text diamondsText;

    private void Update()
    {
        coinsText.text = GameStatus.Coins.ToString();
        diamondsText.text = GameStatus.TotalDiamonds.ToString();
    }

    public override void PerformClickActions(GameObject button)
    {
        base.PerformClickActions(button);
        if (button.name == AllButtons.UpgradesButton.ToString())
        {
            AssetsLoader.Load(PopupNames.UpgradePopup.ToString(), this);
        }
        if (button.name == "CoinsButton")
        {
            AssetsLoader.Load(PopupNames.ShopPopup_Coins.ToString(), this);
        }
        if (button.name == "DiamondsButton")
        {
            AssetsLoader.Load(PopupNames.ShopPopup_Diamonds.ToString(), this);
        }
    }
}
