/// <summary>
/// Wall kinds 0 to 2; WallObjectsLife gives each one a life value.
/// </summary>
public enum WallObjects 
{
	Wall0,
	wall1,
	Wall2
}
