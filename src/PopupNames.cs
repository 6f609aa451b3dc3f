/// <summary>
/// Popup identifiers numbered by order, ParentPopup 0 through ShopPopup_Energy 17; inserting a
/// member shifts every later value.
/// </summary>
public enum PopupNames
{
    ParentPopup,
    BombPopup,
    BoxPrizePopup,
    ExitConfirmationPopup,
    GoalsPanel,
    Info_PopUp,
    InGameMenuPopup,
    OutOfMoves_Popup,
    RatePopup,
    ShopPopup_Boosters,
    ShopPopup_Chests,
    ShopPopup_Coins,
    ShopPopup_Diamonds,
    ShufflePanel,
    TutorialPopupImage_Bomb,
    TutorialPopupNoImage,
    UpgradePopup,
    ShopPopup_Energy
}
