using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene through the host's set-up, with saves in a folder of its own; fails when a script
/// threw while the test ran.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly string saves = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid());
    protected Host host;

    protected GameTest()
    {
        Application.persistentDataPath = saves;
        UnityEngine.Random.InitState(1);
    }

    /// <summary>
    /// Saves progress as the game would have left it, before the game starts.
    /// </summary>
    protected static void Progress(Action<GameStatusTracker> change)
    {
        var status = GameStatusTracker.LoadGameStatus();
        change(status);
        status.SaveGameStatus();
    }

    protected string Start(string scene = "Game")
    {
        host = new Host(scene);
        return host.Screen();
    }

    protected string Run(params string[] lines)
    {
        string screen = null;
        foreach (string line in lines) screen = host.Execute(line);
        return screen;
    }

    /// <summary>
    /// Wins level 0: skips the intro, then three chains that meet its goals.
    /// </summary>
    protected void WinLevelZero()
    {
        Run("press Intro", "press Intro", "chain 0 0 0 1 0 2 0 3 0 4", "chain 2 3 3 2 4 3", "chain 5 3 5 4 5 5");
    }

    protected static GameStatusTracker Status { get { return Singleton<GameManager>.Instance.GameStatus; } }
    protected static LevelManager Level { get { return Singleton<LevelManager>.Instance; } }
    protected static LevelObject Cell(int row, int column) { return Level.ObjectsManager.levelMatrix[row][column].GetComponent<LevelObject>(); }
    protected static ActiveGoal Goal(GoalType type) { return Level.GoalManagerRef.LevelGoals.Find(g => g.GetGoalType() == type); }
    protected static string TextOf(string path) { return GameObject.Find(path).GetComponent<Text>().text; }
    protected static bool Shown(string path) { return GameObject.Find(path) != null; }
    protected string SavedFile(string name) { return File.ReadAllText(Path.Combine(saves, name)); }

    /// <summary>
    /// A cell of the board as the host prints it: rows follow the scene's name, six characters a cell.
    /// </summary>
    protected static string BoardCell(string screen, int row, int column)
    {
        return screen.Split('\n')[row + 1].PadRight(2 + 6 * (column + 1)).Substring(2 + 6 * column, 6).Trim();
    }

    protected static string[] Popups()
    {
        return UnityEngine.Object.FindObjectsOfType<GenericPopup>().Select(p => p.name.Replace("(Clone)", "")).ToArray();
    }

    public void Dispose()
    {
        var errors = Engine.Errors.ToList();
        Engine.Reset();
        if (Directory.Exists(saves)) Directory.Delete(saves, true);
        Assert.Empty(errors);
    }
}
