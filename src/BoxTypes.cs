/// <summary>
/// Six box tiers, Wood through Ultimate, numbered 0 to 5 in order.
/// </summary>
public enum BoxTypes
{
    Wood,
    Bronze,
    Silver,
    Gold,
    Puzzle,
    Ultimate
}
