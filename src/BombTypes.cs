/// <summary>
/// Bomb directions with explicit values, listed from 3 down to 0.
/// </summary>
public enum BombTypes
{
	DiagonalPlus = 3,
	Circular = 2,
    Horizontal = 1,
    Vertical = 0
}
