/// <summary>
/// Two fade tween modes, FadeTo and FadeFrom, valued 0 and 1.
/// </summary>
public enum FadeTween
{
    FadeTo,
    FadeFrom
}
