/// <summary>
/// Names of the scene objects that hold a level's models; Level holds the board.
/// </summary>
public enum AllModels
{
    Level
}
