/// <summary>
/// Five colour names; UpgradesPropeties stores one beside its parsed hex colour.
/// </summary>
public enum ColourProperties
{
    ColorRed,
    ColorPurple,
    ColorGreen,
    ColorBlue,
    ColorYellow
}
