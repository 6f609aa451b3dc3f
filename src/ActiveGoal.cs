using UnityEngine.Events;

/// <summary>
/// One goal of the level and how much of it is left. For the KillEnemy goal the value is the life
/// of the enemy being fought and maxValue its full life.
/// </summary>
public class ActiveGoal
{
    public static event UnityAction<GoalType, GemObjects> onGoalUpdated;

    public int maxValue;
    private int value;
    private readonly GoalType goalType;
    private readonly GemObjects gemType;
    private int enemyNumber;
    private GemObjects resistentColor = GemObjects.Null;
    private GemObjects weekColor = GemObjects.Null;

    public ActiveGoal(GoalType goalType, GemObjects gemType, int value)
    {
        this.goalType = goalType;
        this.gemType = gemType;
        this.value = value;
        maxValue = value;
    }

    public int GetValue() { return value; }
    public GoalType GetGoalType() { return goalType; }
    public GemObjects GetGemType() { return gemType; }
    public int GetEnemyNumber() { return enemyNumber; }
    public GemObjects GetResistentColor() { return resistentColor; }
    public GemObjects GetWeekColor() { return weekColor; }

    /// <summary>
    /// enemy is {picture number, life, resistant colour, weak colour}.
    /// </summary>
    public void SetEnemy(int[] enemy)
    {
        enemyNumber = enemy[0];
        value = enemy[1];
        maxValue = enemy[1];
        resistentColor = (GemObjects)enemy[2];
        weekColor = (GemObjects)enemy[3];
    }

    /// <summary>
    /// Takes amount off the goal, down to zero at the least, and reports the change.
    /// </summary>
    public void Decrease(int amount)
    {
        value = amount >= value ? 0 : value - amount;
        Updated();
    }

    public void Updated()
    {
        if (onGoalUpdated != null)
        {
            onGoalUpdated(goalType, gemType);
        }
    }
}
