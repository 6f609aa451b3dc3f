/*
 * Plays level 0, and levels 1 and 23 through saved progress, in the Game scene, checking the
 * board, goals, enemy damage, obstacles, popups and how a level ends. Most tests call Start and
 * then Run chains of cells, given as row and column pairs; the results are read through the
 * GameTest helpers. One test instead feeds Host.Main a redirected console. The board is repeatable
 * because GameTest seeds Random with 1; one test reseeds it with 0 for a different board.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Level 0 (Resources/Levels.json): a red row with a bonus cell at 0,0, blue gems on sand at 2,0-2,2
/// with a wall right of 2,1, a box at 3,3 between yellows, honey at 4,5 over a red row at 5,3-5,5.
/// </summary>
public class LevelTests : GameTest
{
    [Fact]
    public void IntroSkipsOnFirstTapAndClosesOnTheNext()
    {
        Start();
        // The first press of Intro skips to its end frame, and the second removes the intro from
        // the screen. Only then does a chain spend a move.
        Assert.Contains("intro: Intro", host.Screen());
        Assert.Contains("intro: IntroEnd", Run("press Intro"));
        Assert.DoesNotContain("intro:", Run("press Intro"));
        Run("chain 5 3 5 4 5 5");
        Assert.Equal(9, Status.NrOfMoves);
    }

    [Fact]
    public void NameNotShownIsReportedAndTheLevelGoesOn()
    {
        // Host.Main reads commands from Console.In until the input runs out. Output is restored in
        // finally so that a failing run leaves the console usable for later tests.
        var screen = new StringWriter();
        var console = Console.Out;
        Console.SetOut(screen);
        Console.SetIn(new StringReader("press MenuButton_InGameInterface\nchain 5 3 5 4 5 5\n"));
        try { Host.Main(new[] { "Game" }); }
        finally { Console.SetOut(console); }
        // A press on a name that is not active is printed as a message rather than logged as an
        // error, since Dispose fails the test on any error; the chain after it still counts.
        Assert.Contains("nothing active is named MenuButton_InGameInterface", screen.ToString());
        Assert.Equal(9, Status.NrOfMoves);
    }

    [Fact]
    public void LevelStartsWithItsBoardGoalsPopupsAndBoosters()
    {
        // With lastPlayableLevel 23, Booster_0 is unlocked and shows an empty unlock label, while
        // Booster_1 shows its unlock level.
        Progress(s => { s.currentLevel = 1; s.lastPlayableLevel = 23; });
        string screen = Start();
        Assert.Equal(7, Level.ObjectsManager.levelMatrix.Length);
        Assert.Contains("X1", screen);
        Assert.Contains("$", screen);
        Assert.Contains("#", screen);
        Assert.Contains("s2", screen);
        Assert.Contains("right of 2,3:1000", screen);
        Assert.Equal("25", TextOf("InGameInterface/Moves"));
        Assert.Equal(4, Level.GoalManagerRef.LevelGoals.Count);
        Assert.Equal(new[] { "GoalsPanel" }, Popups());
        Assert.Equal("3", TextOf("Booster_0/Counter/Count"));
        Assert.Equal("", TextOf("Booster_0/UnlockLevel"));
        Assert.Equal("2", TextOf("Booster_1/UnlockLevel"));
        Run("press StartButton_MissionPanel");
        Assert.Equal(new[] { "TutorialPopupNoImage" }, Popups());
        Assert.StartsWith("Two bandits", TextOf("TutorialPopupNoImage(Clone)/StoryText"));
        Run("press TapToContinue");
        Assert.Equal(new[] { "AnimalChangeTutorial" }, Popups());
    }

    [Fact]
    public void ReplayedBoosterLevelSkipsItsStoryAndGoesOnToTheTutorial()
    {
        Progress(s => { s.currentLevel = 23; s.lastPlayableLevel = 23; });
        Start();
        // "scene Game" reloads the scene in the middle of the story. On the replay, Start is
        // expected to lead straight to the tutorial, without the story popup.
        Run("press StartButton_MissionPanel", "press TapToContinue", "scene Game", "press StartButton_MissionPanel");
        Assert.Equal(new[] { "AnimalChangeTutorial" }, Popups());
    }

    [Fact]
    public void ChainOfOneColourIsCollected()
    {
        Start();
        // Trace: three red gems take moves from 10 to 9 and the gem goal from 8 to 5. Enemy life
        // goes from 18 to 12, which is 2 per red gem. Under seed 1 the refilled cells become
        // yellow and blue.
        Run("chain 5 3 5 4 5 5");
        Assert.Equal("9", TextOf("InGameInterface/Moves"));
        Assert.Equal("x5", TextOf("Goal(Clone)0/Text"));
        Assert.Equal("12", TextOf("InGameInterface/LifeBar/EnemyLife"));
        Assert.Equal((int)GemObjects.Yellow, Cell(5, 3).type);
        Assert.Equal((int)GemObjects.Blue, Cell(5, 4).type);
        Assert.All(Level.ObjectsManager.levelMatrix.SelectMany(r => r), o => Assert.True(o.activeSelf));
    }

    [Fact]
    public void DamagePreviewShowsWhileDrawing()
    {
        Start();
        Run("touch 5 3", "drag 5 4", "drag 5 5");
        // While drawing, the bar shows the pending 6 of 18 damage. Dragging back to 5,4 drops the
        // last cell, and the two-cell chain left on release is refused, so life stays 18.
        Assert.Equal("6/18", TextOf("InGameInterface/LifeBar/EnemyLife"));
        Run("drag 5 4", "release");
        Assert.Equal("18", TextOf("InGameInterface/LifeBar/EnemyLife"));
    }

    [Fact]
    public void ShortCrossColourWalledAndUndoneChainsAreRefused()
    {
        Start();
        // These chains are refused in turn: one too short, one mixing colours, one crossing the
        // wall right of 2,1 and one returning to 0,1. None of them spends a move or collects a
        // gem.
        Run("chain 0 0 0 1", "chain 1 0 0 0 0 1", "chain 2 0 2 1 2 2", "chain 0 0 0 1 0 2 0 1");
        Assert.Equal(10, Status.NrOfMoves);
        Assert.Equal(8, Goal(GoalType.CollectGems).GetValue());
        // Once the chains are refused every cell is touchable again, except those of type 21 and
        // above.
        Assert.All(Level.ObjectsManager.levelMatrix.SelectMany(r => r), o => Assert.True(o.GetComponent<BoxCollider>().enabled || o.GetComponent<LevelObject>().type >= 21));
    }

    [Fact]
    public void BonusCellCountsTwice()
    {
        Start();
        Run("chain 0 0 0 1 0 2");
        // The bonus cell at 0,0 counts twice, so three cells collect 4 gems (8 - 4) and deal 8
        // damage, which is 4 × 2.
        Assert.Equal(4, Goal(GoalType.CollectGems).GetValue());
        Assert.Equal(18 - 8, Goal(GoalType.KillEnemy).GetValue());
    }

    [Fact]
    public void ResistantColourDealsNoDamageAndOthersTheirOwn()
    {
        Start();
        Run("chain 4 0 3 1 4 2");
        // This chain spends a move but leaves enemy life at 18; the next chain deals 3.
        Assert.Equal(9, Status.NrOfMoves);
        Assert.Equal(18, Goal(GoalType.KillEnemy).GetValue());
        Run("chain 4 1 5 2 4 3");
        Assert.Equal(15, Goal(GoalType.KillEnemy).GetValue());
    }

    [Fact]
    public void WallsSandBoxesAndHoneyWearDown()
    {
        Start();
        // The chain crosses the wall right of 2,1 and wears it down to 0. The returned screen is
        // parsed with BoardCell.
        string screen = Run("chain 2 0 2 1 1 1");
        Assert.Equal(0, Status.VerticalLevelWalls[2][1]);
        Assert.Equal("Y", BoardCell(screen, 2, 0));
        Assert.Equal("Rs1", BoardCell(screen, 2, 1));
        Run("chain 2 3 3 2 4 3");
        Assert.Equal(0, Goal(GoalType.DestroyBox).GetValue());
        Assert.NotEqual((int)GemObjects.Box1, Cell(3, 3).type);
        Run("chain 5 3 5 4 5 5");
        Assert.Equal(0, Goal(GoalType.CollectHoney).GetValue());
    }

    [Fact]
    public void EnemyShowsDamageAndDiesThenTheNextComes()
    {
        Start();
        var enemy = Level.TopPartController.enemies[0];
        Run("chain 0 0 0 1 0 2 0 3 0 4");
        // After 10 of 18 damage, two of the enemy's intermediate damage states are shown.
        Assert.Equal(2, enemy.intermediaryStates.Count(s => s.activeSelf));
        Run("chain 2 3 3 2 4 3", "chain 5 3 5 4 5 5");
        Assert.False(enemy.gameObject.activeSelf);
        Assert.Equal(0, Status.NrOfEnemies);
    }

    [Fact]
    public void BeatenEnemyHidesItsDamageText()
    {
        // Seed 0 overrides the constructor's seed 1 so that this sequence of chains is enough to
        // kill the enemy. The final touch and drag leave a chain being drawn, and the damage text
        // must stay hidden all the same.
        UnityEngine.Random.InitState(0);
        Start();
        Run("chain 4 0 3 1 4 2", "chain 2 1 3 0 3 1", "chain 3 0 4 1 4 2", "chain 0 1 1 0 1 1",
            "chain 0 0 1 1 2 1", "chain 0 1 0 2 1 3", "chain 0 4 1 3 2 2", "touch 0 4", "drag 1 3");
        Assert.Equal(0, Goal(GoalType.KillEnemy).GetValue());
        Assert.False(Shown("EnemyLife"));
    }

    [Fact]
    public void MetGoalsCompleteTheLevelAndSaveTheNext()
    {
        Start();
        WinLevelZero();
        Assert.Contains("interfaces: LevelCompleted(Clone)", host.Screen());
        // Winning unloads the Level object, raises LastPlayableLevel to 1 and writes currentLevel
        // 1 to the save. After Quit, a fresh Start loads the 7-row level 1.
        Assert.Null(GameObject.Find("Level"));
        Assert.Equal(1, Status.LastPlayableLevel);
        Assert.Contains("\"currentLevel\": 1", SavedFile("GameStatus"));
        Assert.NotNull(GameObject.Find("LevelCompleted(Clone)/Boxes/" + Status.SavedBoxType + "/" + Status.SavedBoxType + "(Clone)"));
        host.Quit();
        Start();
        Assert.Equal(7, Level.ObjectsManager.levelMatrix.Length);
    }

    [Fact]
    public void SpentMovesFailTheLevel()
    {
        Start();
        // Moves are set to 1, so the next chain uses them up and the out-of-moves popup opens.
        Status.NrOfMoves = 1;
        Run("chain 5 3 5 4 5 5");
        Assert.Equal(new[] { "OutOfMoves_Popup" }, Popups());
        string screen = Run("press EndGame_OutOfMoves");
        Assert.Contains("interfaces: LevelFailed(Clone)", screen);
        Assert.True(LevelManager.levelFailed);
        Assert.Equal(0, Status.LastPlayableLevel);
        Run("press MenuButton_Replay");
        // Replay starts the level again with its full 10 moves.
        Assert.Equal("10", TextOf("InGameInterface/Moves"));
    }
}
