/// <summary>
/// Three level outcomes, numbered 0 to 2 in declaration order.
/// </summary>
public enum LevelResults
{
	Win,
	Replay,
	Lost
}
