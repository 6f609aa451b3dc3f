/// <summary>
/// Level progress states that ICustomAnalytics.NewProgressionEvent takes along with a level name.
/// </summary>
public enum LevelStatus
{
    Start,
    Complete,
    Fail
}
