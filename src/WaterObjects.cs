/// <summary>
/// A single water kind, BonusZone0, with the value 0.
/// </summary>
public enum WaterObjects  
{
	BonusZone0 = 0
}
