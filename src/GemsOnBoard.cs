/// <summary>
/// Value struct of three ints, copied as a whole on assignment.
/// </summary>
public struct GemsOnBoard
{
    public int type;
    public int sandBonusDamage;
    public int bomblevel;
}
