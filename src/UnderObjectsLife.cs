/// <summary>
/// Life values for SandObjects names: Sand0 is 1 and Sand1 is 2.
/// </summary>
public enum UnderObjectsLife 
{
	Sand0=1,
	Sand1=2
}
