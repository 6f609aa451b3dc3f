using UnityEngine.Events;

/// <summary>
/// Tells the interfaces that listen when AssetsLoader has loaded another interface.
/// </summary>
public static class AssetsLoaderManager
{
    public static event UnityAction onInterfaceWasLoaded;

    public static void InterfaceWasLoaded()
    {
        if (onInterfaceWasLoaded != null)
        {
            onInterfaceWasLoaded();
        }
    }
}
