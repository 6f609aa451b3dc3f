/// <summary>
/// SubmitEvent takes a uint count, so it can't be negative; it suits AchievementName's event
/// members.
/// </summary>
public interface ICustomAchievements
{
    /// <summary>
    /// Initialize this instance.
    /// </summary>
    void Initialize();
    
    /// <summary>
    /// Logis in google services.
    /// </summary>
    void LogiInGoogleServices();
    
    /// <summary>
    /// Sumbits the achievement.
    /// </summary>
    /// <param name="name">Name.</param>
    void SumbitAchievement(AchievementName name);
    
    /// <summary>
    /// Submits the event.
    /// </summary>
    /// <param name="name">Name.</param>
    /// <param name="value">Value.</param>
    void SubmitEvent(AchievementName name, uint value);
    
    /// <summary>
    /// Shows the achievements.
    /// </summary>
    void ShowAchievements();
}
