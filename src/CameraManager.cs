using UnityEngine;

public static class CameraManager
{
    /// <summary>
    /// The camera that the current scene draws with and that touches are read through.
    /// </summary>
    public static Camera SceneCamera
    {
        get { return Camera.main; }
    }
}
