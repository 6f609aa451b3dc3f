/*
 * Tests the scenes outside play: the save test scenes, the map, the main scene, and the button
 * events UserInputManager raises. Each test starts its scene and edits its controls with host
 * commands such as type, toggle, slide and press. The test then checks the control values, the
 * files under the test's own save folder, or sprite and transform state. Field and Ticked read an
 * InputField's text and a Toggle's isOn by object name.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SaveAndServiceTests : GameTest
{
    private static string Field(string name) { return GameObject.Find(name).GetComponent<InputField>().text; }
    private static bool Ticked(string name) { return GameObject.Find(name).GetComponent<Toggle>().isOn; }

    [Fact]
    public void TestSaveWritesLoadsAndClearsGameValues()
    {
        Start("TestSave");
        Assert.Equal("Random Text", Field("RandomText"));
        // "abc" is not a number, so CurrentLevel is saved as 0. Load then puts the saved values
        // back over the unsaved edits.
        Run("type RandomText hello world", "toggle ShowVideo", "slide MusicVolume 0.25", "type CurrentLevel abc", "press Save");
        string saved = SavedFile("FileName1");
        Assert.Contains("\"randomText\": \"hello world\"", saved);
        Assert.Contains("\"showVideo\": false", saved);
        Assert.Contains("\"musicVolume\": 0.25", saved);
        Assert.Contains("\"currentLevel\": 0", saved);
        Run("type RandomText other", "type CurrentLevel 7", "press Load");
        Assert.Equal("hello world", Field("RandomText"));
        Assert.Equal("0", Field("CurrentLevel"));
        // Clear resets every control to its default: text, toggle on and volume 1. The restart
        // afterwards still shows the default text, so no earlier save is loaded.
        Run("type CurrentLevel 7", "press Save", "press Clear");
        Assert.Equal("Random Text", Field("RandomText"));
        Assert.True(Ticked("ShowVideo"));
        Assert.Equal(1f, GameObject.Find("MusicVolume").GetComponent<Slider>().value);
        Assert.Equal("0", Field("CurrentLevel"));
        host.Quit();
        Start("TestSave");
        Assert.Equal("Random Text", Field("RandomText"));
    }

    [Fact]
    public void AdvancedTestSaveKeepsOneProfilePerFile()
    {
        // The scene name is used with its spelling as it stands. Each profile button loads its own
        // file, so Ann's edits appear only under Profile1.
        Start("AdvanncedTestSave");
        Assert.Equal("Unknown", Field("Username"));
        Assert.Equal("2", TextOf("AdvanncedTestSave/Time0"));
        Run("type Username Ann", "toggle Completed1", "type Time0 7.5", "type Time1 soon", "press Save");
        Assert.Contains("\"name\": \"Ann\"", SavedFile("Profile1"));
        Run("press Profile2");
        Assert.Equal("Unknown", Field("Username"));
        Assert.False(Ticked("Completed1"));
        Run("type Username Bob", "press Save", "press Profile1");
        Assert.Equal("Ann", Field("Username"));
        Assert.Equal("7.5", TextOf("AdvanncedTestSave/Time0"));
        // The non-numeric Time1 value "soon" is saved and loaded back as 0.
        Assert.Equal("0", TextOf("AdvanncedTestSave/Time1"));
        Assert.True(Ticked("Completed1"));
        Run("press SetTime1");
        Assert.InRange(int.Parse(TextOf("AdvanncedTestSave/Time1")), 0, 59);
        Run("press Clear");
        Assert.Equal("Unknown", Field("Username"));
        Assert.Equal("3", TextOf("AdvanncedTestSave/Time1"));
        Assert.Contains("Bob", SavedFile("Profile2"));
        // Clear is expected to delete the file of the active profile only; Profile2 keeps Bob.
        Assert.Throws<FileNotFoundException>(() => SavedFile("Profile1"));
    }

    [Fact]
    public void MapShowsTheEnergyOfTheCurrentLevel()
    {
        Start("Map");
        Assert.Equal("5", TextOf("MapInterface/Energy"));
        host.Quit();
        Progress(s => s.currentLevel = 1);
        Start("Map");
        // Energy is tied to the current level: 5 at level 0 and 6 at level 1.
        Assert.Equal("6", TextOf("MapInterface/Energy"));
    }

    [Fact]
    public void MyButtonReportsDownAndUpAfterItsListeners()
    {
        Start("TestSave");
        string events = "";
        ButtonDown down = b => events += "down " + b.name + ";";
        // The up handler checks for the save file at the moment it runs, so " saved" proves that
        // Save's own work ran before onButtonUp fired.
        ButtonUp up = b => events += "up " + b.name + (File.Exists(Path.Combine(SaveManager.gameSavePath, "FileName1")) ? " saved" : "") + ";";
        UserInputManager.onButtonDown += down;
        UserInputManager.onButtonUp += up;
        try
        {
            Run("press Save");
        }
        finally
        {
            // The events are static, so the handlers are removed in finally to keep them out of
            // later tests.
            UserInputManager.onButtonDown -= down;
            UserInputManager.onButtonUp -= up;
        }
        Assert.Equal("down Save;up Save saved;", events);
    }

    [Fact]
    public void MainSceneScalesAndSortsItsSpritesAndShowsTheFrameRate()
    {
        // At a square 1080×1080 screen the background is expected to scale by 1.7778, which is
        // 1920 / 1080, in x and y. The portrait resolution is restored in finally because Screen
        // is shared by every test.
        Screen.SetResolution(1080, 1080, false);
        try
        {
            string screen = Start("MainScene");
            Assert.Contains("label: TJ v1.9: 30.00 FPS", screen);
            var background = GameObject.Find("Background");
            Assert.Equal(1.7778f, background.transform.localScale.x, 3);
            Assert.Equal(1.7778f, background.transform.localScale.y, 3);
            Assert.Equal(1f, background.transform.localScale.z);
            Assert.Equal("Background", background.GetComponent<SpriteRenderer>().sortingLayerName);
            Assert.Equal(-1, background.GetComponent<SpriteRenderer>().sortingOrder);
            Assert.Equal("UI", GameObject.Find("Logo").GetComponent<SpriteRenderer>().sortingLayerName);
            Assert.Equal(5, GameObject.Find("Logo").GetComponent<SpriteRenderer>().sortingOrder);
        }
        finally
        {
            Screen.SetResolution(1080, 1920, false);
        }
    }
}
