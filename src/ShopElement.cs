/// <summary>
/// A product bought through ICustomPurchaser; the billing service behind it is not rebuilt.
/// </summary>
public class ShopElement
{
}
