using UnityEngine;

/// <summary>
/// One instance per type: the one in the scene, or, when the scene has none, a new GameObject
/// holding it. Both Singleton&lt;T&gt;.Instance and T.Instance reach it.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return instance;
        }
    }
}
