/// <summary>
/// Two colour tween modes, ColorTo and ColorFrom, valued 0 and 1.
/// </summary>
public enum ColorTween
{
    ColorTo,
    ColorFrom
}
