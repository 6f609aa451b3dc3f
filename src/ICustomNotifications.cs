using System;

/// <summary>
/// time is a TimeSpan, a duration rather than a calendar date or clock time.
/// </summary>
public interface ICustomNotifications
{
    /// <summary>
    /// Adds the notification.
    /// </summary>
    /// <param name="ticker">Ticker.</param>
    /// <param name="title">Title.</param>
    /// <param name="body">Body.</param>
    /// <param name="time">Time.</param>
    void AddNotification(string ticker, int id, string title, string body, TimeSpan time);

    /// <summary>
    /// Cancels all.
    /// </summary>
    void CancelAll();
}
