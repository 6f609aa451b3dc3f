/// <summary>
/// Seven tween modes for move, scale and rotate; only rotate has a By form.
/// </summary>
public enum MoveTween
{
    MoveTo,
    ScaleTo,
    MoveFrom,
    ScaleFrom,
    RotateTo,
    RotateFrom,
    RotateBy
}
