/*
 * Edits a saved UserProfiles record through the UI. LoadProfile reads it from SaveManager under
 * the current file name into the name field and each level's toggle and time text. SaveProfile
 * copies those back and writes the record. ButtonClicked switches the file and reloads.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdvanncedTestSave : MonoBehaviour
{
    public InputField username;
    public EditorLevelComponents[] levels;

    private UserProfiles userProfile;
    private string fileName = "Profile1";

	// Use this for initialization
	void Start () 
    {
        LoadProfile();
	}
	
    public void LoadProfile()
    {
        Debug.Log("LOAD2");
        userProfile = SaveManager.Load<UserProfiles>(fileName, SaveManager.gameSavePath);
        username.text = userProfile.name;

        // The loop is bounded by the loaded level count, so levels must hold at least that many
        // entries.
        for (int i = 0; i < userProfile.levels.Count; i++)
        {
            levels[i].completed.isOn = userProfile.levels[i].completed;
            levels[i].time.text = userProfile.levels[i].time.ToString();
        }

    }

    public void SaveProfile()
    {
        userProfile.name = username.text;

        for (int i = 0; i < userProfile.levels.Count; i++)
        {
            userProfile.levels[i].completed = levels[i].completed.isOn;
            // If the time text can't be parsed, that level's time is set to 0.
            float.TryParse(levels[i].time.text, out userProfile.levels[i].time);
        }

        SaveManager.Save<UserProfiles>(userProfile,fileName, SaveManager.gameSavePath);
    }

    public void Clear()
    {
        SaveManager.ClearSave(fileName);
        LoadProfile();
    }

    public void ButtonClicked(string buttonName) 
    {
        fileName = buttonName;
        LoadProfile();
    }

    public void SetTime(int index)
    {
        // Writes the current clock second, which is 0 to 59.
        levels[index].time.text = System.DateTime.Now.Second.ToString();
    }
}

[System.Serializable]
public class EditorLevelComponents
{
    public Toggle completed;
    public Text time;

}
