/*
 * Binds UI controls to a GameValues record stored under one fixed file name. Start loads the
 * record into the controls, and SaveGameValues copies the controls back and writes it. Clear
 * removes the save and reloads.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestSave : MonoBehaviour
{
    public InputField randomText;
    public Toggle showVideo;
    public Slider musicVolume;
    public InputField currentLevel;

    private GameValues gameValues = new GameValues();
    private string fileName1 = "FileName1";

	// Use this for initialization
	void Start ()
    {
        LoadGameValues();
	}
	
    public void LoadGameValues()
    {
        Debug.Log("LOAD3");
        gameValues = SaveManager.Load<GameValues>(fileName1, SaveManager.gameSavePath);
        randomText.text = gameValues.randomText;
        showVideo.isOn = gameValues.showVideo;
        musicVolume.value = gameValues.musicVolume;
        currentLevel.text = gameValues.currentLevel.ToString();
    }

    public void SaveGameValues()
    {
        gameValues.randomText = randomText.text;
        gameValues.showVideo = showVideo.isOn;
        gameValues.musicVolume = musicVolume.value;

        // If the text isn't an integer, TryParse sets currentLevel to 0 rather than keeping the
        // old value.
        int.TryParse(currentLevel.text,out gameValues.currentLevel);

        SaveManager.Save<GameValues>(gameValues,fileName1, SaveManager.gameSavePath);
    }

    public void Clear()
    {
        SaveManager.ClearSave(fileName1);
        LoadGameValues();
    }
}
