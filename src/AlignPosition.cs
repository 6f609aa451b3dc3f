/// <summary>
/// Names the four corners, top or bottom combined with left or right.
/// </summary>
public enum AlignPosition
{
    TopLeft,
    TopRight,
    BottomLeft,
    BottomRight
}
