using UnityEngine.Events;

/// <summary>
/// Reports the damage that the move being drawn would deal; 0 when there is none.
/// </summary>
public static class ScoreManager
{
    public static event UnityAction<int> onScoreUpdated;

    public static void UpdateScore(int value)
    {
        if (onScoreUpdated != null)
        {
            onScoreUpdated(value);
        }
    }
}
