using System.Collections.Generic;

/// <summary>
/// The goals of the current level, and the enemies that the KillEnemy goal fights one after another.
/// </summary>
public class GoalManager
{
    public List<ActiveGoal> LevelGoals = new List<ActiveGoal>();
    private readonly GameStatusTracker gameStatus;
    private readonly int[][] enemies;
    private int enemyIndex;

    public GoalManager(GameStatusTracker gameStatus)
    {
        this.gameStatus = gameStatus;
        LevelSettings level = gameStatus.CurrentSettings;
        enemies = level.enemies;
        foreach (int[] goal in level.goals)
        {
            ActiveGoal activeGoal = new ActiveGoal((GoalType)goal[0], (GemObjects)goal[1], goal[2]);
            if (activeGoal.GetGoalType() == GoalType.KillEnemy)
            {
                activeGoal.SetEnemy(enemies[0]);
            }
            LevelGoals.Add(activeGoal);
        }
    }

    private ActiveGoal EnemyGoal
    {
        get { return LevelGoals.Find(g => g.GetGoalType() == GoalType.KillEnemy); }
    }

    /// <summary>
    /// Counts collected gems, cleared sand, destroyed boxes and collected honey towards their goals.
    /// </summary>
    public void Collect(GoalType goalType, GemObjects gemType, int amount)
    {
        foreach (ActiveGoal goal in LevelGoals)
        {
            if (goal.GetGoalType() == goalType && goal.GetGemType() == gemType && goal.GetValue() > 0)
            {
                goal.Decrease(amount);
            }
        }
    }

    /// <summary>
    /// Damage that one gem of the colour deals to the enemy being fought: twice the colour's fruit
    /// damage on its weak colour, none on its resistant colour.
    /// </summary>
    public int FruitDamage(int color)
    {
        ActiveGoal enemy = EnemyGoal;
        if (enemy == null || color < 0)
        {
            return 0;
        }
        if ((int)enemy.GetResistentColor() == color)
        {
            return 0;
        }
        int damage = gameStatus.GetFruitDamage(color);
        return (int)enemy.GetWeekColor() == color ? damage * 2 : damage;
    }

    /// <summary>
    /// Hits the enemy; when it dies and another is left, the next one comes with its full life and
    /// the damage left over is lost.
    /// </summary>
    public void DamageEnemy(int damage)
    {
        ActiveGoal enemy = EnemyGoal;
        if (enemy == null || damage <= 0 || enemy.GetValue() == 0)
        {
            return;
        }
        bool dies = damage >= enemy.GetValue();
        if (dies)
        {
            gameStatus.NrOfEnemies--;
        }
        if (dies && enemyIndex + 1 < enemies.Length)
        {
            enemyIndex++;
            enemy.SetEnemy(enemies[enemyIndex]);
            enemy.Updated();
        }
        else
        {
            enemy.Decrease(damage);
        }
    }

    public bool GoalsCompleted()
    {
        return LevelGoals.TrueForAll(g => g.GetValue() == 0);
    }
}
