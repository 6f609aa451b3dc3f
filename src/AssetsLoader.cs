using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads popups (Resources/Popups), interfaces (Resources/Interfaces) and scenes by name. A popup
/// opens over the interface given as its parent, which it disables while it is open.
/// </summary>
public static class AssetsLoader
{
    public static GameObject Load(string popupName, GenericInterfaceController parent = null)
    {
        GameObject popup = Object.Instantiate(Resources.Load<GameObject>("Popups/" + popupName));
        GenericPopup popupScript = popup.GetComponent<GenericPopup>();
        if (popupScript != null)
        {
            popupScript.parent = parent;
        }
        return popup;
    }

    /// <summary>
    /// The direction and showLoading choose the transition that is drawn, which has no other effect.
    /// </summary>
    public static GameObject Load(string name, LoadingType type, LoadingDirection direction, bool showLoading)
    {
        if (type == LoadingType.Scene)
        {
            SceneManager.LoadScene(name);
            return null;
        }
        if (type == LoadingType.Popup)
        {
            return Load(name);
        }
        GameObject loadedInterface = Object.Instantiate(Resources.Load<GameObject>("Interfaces/" + name));
        AssetsLoaderManager.InterfaceWasLoaded();
        return loadedInterface;
    }
}
