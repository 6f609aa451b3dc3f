/// <summary>
/// Scaling axes: horizontal, vertical or both, numbered 0 to 2.
/// </summary>
public enum ScaleType
{
    Horizontal,
    Vertical,
    Both
}
