using System.IO;
using UnityEngine;

/// <summary>
/// Saves an object as JSON in a file of the given name; loading a file that does not exist gives a
/// fresh object with its defaults.
/// </summary>
public static class SaveManager
{
    public static string gameSavePath
    {
        get { return Application.persistentDataPath; }
    }

    public static void Save<T>(T data, string fileName, string path)
    {
        Directory.CreateDirectory(path);
        File.WriteAllText(Path.Combine(path, fileName), JsonUtility.ToJson(data, true));
    }

    public static T Load<T>(string fileName, string path) where T : new()
    {
        string file = Path.Combine(path, fileName);
        if (!File.Exists(file))
        {
            return new T();
        }
        return JsonUtility.FromJson<T>(File.ReadAllText(file));
    }

    public static void ClearSave(string fileName)
    {
        File.Delete(Path.Combine(gameSavePath, fileName));
    }
}
