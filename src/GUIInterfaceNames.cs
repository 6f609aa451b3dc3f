/// <summary>
/// Three interface identifiers, numbered 0 to 2 in declaration order.
/// </summary>
public enum GUIInterfaceNames
{
  InGameInterface,
  LevelCompleted,
  MapInterface    
}
