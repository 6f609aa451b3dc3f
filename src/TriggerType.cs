/// <summary>
/// Three trigger states, numbered 0 to 2 in declaration order.
/// </summary>
public enum TriggerType
{
	Open,
	Rotate,
	Idle
}
