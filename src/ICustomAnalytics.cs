using System.Collections.Generic;

/// <summary>
/// NewProgressionEvent takes the game's LevelStatus; GAProgressionStatus has Undefined at 0, so
/// Start is 0 here but 1 there. Convert by name, since a plain cast turns Start into Undefined and
/// Fail into Complete.
/// </summary>
public interface ICustomAnalytics
{
    /// <summary>
    /// Design the event.
    /// </summary>
    /// <param name="message">Message.</param>
    void NewDesignEvent(string message);

    /// <summary>
    /// Progresses the event.
    /// </summary>
    /// <param name="levelStatus">Level status.</param>
    /// <param name="levelName">Level name.</param>
    void NewProgressionEvent(LevelStatus levelStatus, string levelName);

    /// <summary>
    /// Businesses the event.
    /// </summary>
    /// <param name="currency">Currency.</param>
    /// <param name="amount">Amount.</param>
    /// <param name="itemType">Item type.</param>
    /// <param name="itemId">Item identifier.</param>
    /// <param name="cartType">Cart type.</param>
    /// <param name="receipt">Receipt.</param>
    /// <param name="signature">Signature.</param>
    void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature);

    /// <summary>
    /// Initializes the SD.
    /// </summary>
    void InitializeSDK();

    /// <summary>
    /// Tracks the rich event.
    /// </summary>
    /// <param name="eventName">Event name.</param>
    /// <param name="purchaseEvent">Purchase event.</param>
    void TrackRichEvent(string eventName, Dictionary<string, string> purchaseEvent);
}
