/// <summary>
/// A bomb's colour and the pattern it explodes in.
/// </summary>
public class Bomb
{
    public GemObjects color;
    public BombTypes type;
}
