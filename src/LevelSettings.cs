using System;

/// <summary>
/// One level of Resources/Levels.json. board[row][column] holds GemObjects values, -1 for a random
/// gem. sand lists {row, column, life} (UnderObjectsLife), bonus the {row, column} of the bonus
/// zones, horizontalWalls the walls below a cell and verticalWalls the walls right of a cell as
/// {row, column, life} (WallObjectsLife). goals lists {GoalType, GemObjects, count}; enemies lists
/// {picture number, life, resistant colour, weak colour}, a colour -1 for none, fought in turn for
/// the KillEnemy goal.
/// </summary>
[Serializable]
public class LevelSettings
{
    public int moves;
    public int energy;
    public bool goalsPanel;
    public string storyPopup;
    public bool animalChangeTutorial;
    public int[][] board;
    public int[][] sand;
    public int[][] bonus;
    public int[][] horizontalWalls;
    public int[][] verticalWalls;
    public int[][] goals;
    public int[][] enemies;
}
