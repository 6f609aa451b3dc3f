/// <summary>
/// Three loading targets: scene, interface or popup, numbered 0 to 2.
/// </summary>
public enum LoadingType {Scene, Interface, Popup}
