/// <summary>
/// Life by wall name: Wall0 is 1, wall1 is 2 and Wall2 is 1000.
/// </summary>
public enum WallObjectsLife 
{
	Wall0=1,
	wall1=2,
	Wall2=1000
}
