/// <summary>
/// Four booster kinds, numbered 0 to 3 in declaration order.
/// </summary>
public enum Boosters
{
    PlusBooster,
    ShuffleBooster,
    ColorBooster,
    BoardDestroyerBooster
}
