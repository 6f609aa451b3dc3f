using UnityEngine.Events;    

/// <summary>
/// Price and value lookups take an int index, while BuyProduct takes ShopProductNames, whose values
/// skip 5 to 9, so index and enum value need not match.
/// </summary>
public interface ICustomPurchaser
{   
    /// <summary>
    /// Gets the cost of the item.
    /// </summary>
    /// <returns>The item price string.</returns>
    /// <param name="i">The index.</param>
    string GetItemPriceString(int i);

    /// <summary>
    /// Gets the value of the item.
    /// </summary>
    /// <returns>The item value.</returns>
    /// <param name="i">The index.</param>
    string GetItemValue(int i);

    /// <summary>
    /// Buies the product.
    /// </summary>
    /// <param name="productName">Product name.</param>
    /// <param name="OnCompleteMethod">On complete method.</param>
    void BuyProduct(ShopProductNames productName, UnityAction<PurchaseStatus, string, ShopElement> OnCompleteMethod);
}
