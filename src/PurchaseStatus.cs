/// <summary>
/// Purchase outcome, passed first to the completion callback of ICustomPurchaser.BuyProduct.
/// </summary>
public enum PurchaseStatus
{
    Success,
    Fail
}
