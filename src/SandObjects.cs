/// <summary>
/// Sand kinds 0 and 1; UnderObjectsLife uses the same names.
/// </summary>
public enum SandObjects 
{
	Sand0=0,
	Sand1 =1
}
