using UnityEngine.Events;

/// <summary>
/// Spends the level's moves and tells the interface how many are left.
/// </summary>
public static class MovesManager
{
    public static event UnityAction<int, bool> onNrOfMovesChanged;
    public static event UnityAction onOutOfMoves;

    public static void SpendMove(GameStatusTracker gameStatus, bool goalsCompleted)
    {
        gameStatus.NrOfMoves--;
        if (onNrOfMovesChanged != null)
        {
            onNrOfMovesChanged(gameStatus.NrOfMoves, goalsCompleted);
        }
        if (gameStatus.NrOfMoves == 0 && onOutOfMoves != null)
        {
            onOutOfMoves();
        }
    }
}
