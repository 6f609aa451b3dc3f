/// <summary>
/// Five loading directions; the last opts out of a directional slide.
/// </summary>
public enum LoadingDirection {  LeftToRight, RightToLeft, BottomToTop, TopToBottom, None_UseInterfaceAnimation }
