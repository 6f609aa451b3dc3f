/// <summary>
/// Coin packs take 0 to 4; energy products are pinned to 10 to 12.
/// </summary>
public enum ShopProductNames
{
    //Chests
    AFewCoins,
    HandfulOfCoins,
    BunchOfCoins,
    BagOfCoins,
    ChestOfCoins,

    //Energy
    ExtraLife = 10,
    UnlimitedLives = 11,
    ExtraLifeSlot = 12
}
