/// <summary>
/// Level goal kinds, explicitly numbered 0 to 4.
/// </summary>
public enum GoalType { KillEnemy=0, DestroyBox=1, CollectGems=2, ClearSand=3, CollectHoney=4 }
