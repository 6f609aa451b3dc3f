/// <summary>
/// Collectable gem colours, with values matching the first five GemObjects.
/// </summary>
public enum GemsToCollect {  Red=0, Yellow=1, Blue=2, Pink=3, Green=4}
