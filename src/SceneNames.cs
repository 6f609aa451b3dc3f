/// <summary>
/// Three scene identifiers, numbered 0 to 2 in declaration order.
/// </summary>
public enum SceneNames
{
    MainScene,
    Game,
    Map
}
