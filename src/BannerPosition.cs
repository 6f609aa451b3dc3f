/// <summary>
/// Two banner placements, top or bottom, taken by ICustomAds.ShowBanner.
/// </summary>
public enum BannerPosition
{
    TOP,
    BOTTOM
}
