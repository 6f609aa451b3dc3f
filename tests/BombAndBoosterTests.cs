/*
 * Tests bombs and boosters, mostly by playing the default Game scene with its seeded board.
 * Progress is called before Start so that saved status shapes the level, and Run then drives
 * scripted input. Results are read back through Status, Cell, Goal, TextOf and Popups. The last
 * three tests call BombsManager and GameStatusTracker directly, with no scene. The level 0 numbers
 * asserted here are 10 moves, 8 gems to collect and 18 enemy life, the same figures LevelTests
 * reads.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BombAndBoosterTests : GameTest
{
    [Fact]
    public void LongChainLeavesABombOfItsAnimal()
    {
        Start();
        // A five-cell chain along row 0 is expected to leave a bomb in 0,4, the cell where the
        // chain ended. Its colour is red and its type is whatever Status.GetBombType gives for
        // colour 0 and the bomb selected in slot 0.
        Run("chain 0 0 0 1 0 2 0 3 0 4");
        Assert.Equal((int)GemObjects.Bomb1, Cell(0, 4).type);
        Bomb bomb = Cell(0, 4).GetComponent<LevelBomb>().bomb;
        Assert.Equal(GemObjects.Red, bomb.color);
        Assert.Equal(Status.GetBombType(0, Status.SelectedBombs[0]), bomb.type);
    }

    [Fact]
    public void NoBombWithoutAnAnimalOfThatColour()
    {
        // A SelectedBombs entry of -1 means red has no animal, so the same chain leaves an
        // ordinary gem; every type below Bomb1 counts as no bomb.
        Progress(s => s.SelectedBombs[0] = -1);
        Start();
        Run("chain 0 0 0 1 0 2 0 3 0 4");
        Assert.True(Cell(0, 4).type < (int)GemObjects.Bomb1);
    }

    [Fact]
    public void BombInAChainExplodesOnItsRadius()
    {
        Start();
        Level.ObjectsManager.AddBomb(2, 1, 1);
        Run("touch 2 0", "drag 2 1", "drag 1 1");
        // While the chain is still being drawn, the life bar previews 16 damage out of 18, which
        // includes the bomb's blast.
        Assert.Equal("16/18", TextOf("InGameInterface/LifeBar/EnemyLife"));
        Run("release");
        Assert.Equal(7, Goal(GoalType.CollectGems).GetValue());
        // A single chain costs one move out of 10, whether or not it holds a bomb.
        Assert.Equal(9, Status.NrOfMoves);
        Assert.True(Cell(1, 1).type < (int)GemObjects.Bomb1);
    }

    [Fact]
    public void TwoBombsChainedTogetherCombine()
    {
        Start();
        Level.ObjectsManager.AddBomb(0, 0, 0);
        Level.ObjectsManager.AddBomb(0, 0, 1);
        Run("chain 0 0 0 1");
        Assert.Equal(9, Status.NrOfMoves);
        // 8 - 5 = 3: chaining two bombs is expected to collect five gems for the goal in one move.
        Assert.Equal(8 - 5, Goal(GoalType.CollectGems).GetValue());
    }

    [Fact]
    public void BombPopupShowsTheColoursBombAndResumesTheIntro()
    {
        Start();
        bool resumed = false;
        // The handler is attached before the wait so that it can see the popup's timed close fire
        // onIntroAnimationDone.
        TopPartThumbleJungle.onIntroAnimationDone += () => resumed = true;
        var popup = AssetsLoader.Load(PopupNames.BombPopup.ToString()).GetComponent<BombPopup>();
        popup.UpdateImages(3);
        // Index 3 selects the colour. The expected sprite is that colour's texture set, indexed by
        // the type of the bomb Status holds for it.
        Assert.Equal(GameSettings.Instance.bombTextures[3].type[(int)Status.GetBomb(3).type], popup.bomb.sprite);
        Run("wait 4.1");
        Assert.True(resumed);
        Assert.Empty(Popups());
    }

    [Fact]
    public void SelectedBoosterIsUsedOnTheTouchedGem()
    {
        // Progress of 23 is needed so that Booster_0 is usable. Its count drops from 3 to 2 and a
        // move is spent when the booster is used on 2,4.
        Progress(s => s.lastPlayableLevel = 23);
        Start();
        Run("press Booster_0");
        Assert.True(GameObject.Find("Booster_0/Selected").activeSelf);
        Run("tap 2 4");
        Assert.Equal("2", TextOf("Booster_0/Counter/Count"));
        Assert.Equal(2, Status.GetNrOfBoosters(0));
        Assert.Equal(9, Status.NrOfMoves);
        Assert.Equal(8 - 2, Goal(GoalType.CollectGems).GetValue());
        // A two-cell chain is refused anyway, as in LevelTests, so the move count stays at 9.
        Run("chain 0 0 0 1");
        Assert.Equal(9, Status.NrOfMoves);
    }

    [Fact]
    public void SelectedBoosterIsUnselectedByItsNextTapAfterThePauseMenu()
    {
        Progress(s => s.lastPlayableLevel = 23);
        Start();
        // After the pause menu is opened and closed, the second press of Booster_0 unselects it.
        // The tap then spends nothing and the count stays at 3.
        Run("press Booster_0", "press MenuButton_InGameInterface", "wait 1", "press CloseButton", "wait 2", "press Booster_0", "tap 2 4");
        Assert.Equal(3, Status.GetNrOfBoosters(0));
    }

    [Fact]
    public void ShuffleBoosterRecoloursWithoutSpendingAMove()
    {
        Progress(s => s.lastPlayableLevel = 38);
        Start();
        // The whole board is flattened into one type array before and after, so any recoloured
        // cell makes the arrays differ.
        int[] before = Level.ObjectsManager.levelMatrix.SelectMany(r => r).Select(o => o.GetComponent<LevelObject>().type).ToArray();
        Run("press Booster_1", "tap 0 0");
        int[] after = Level.ObjectsManager.levelMatrix.SelectMany(r => r).Select(o => o.GetComponent<LevelObject>().type).ToArray();
        Assert.NotEqual(before, after);
        // Unlike Booster_0, the shuffle keeps all 10 moves, while its own count drops from 3 to 2.
        Assert.Equal(10, Status.NrOfMoves);
        Assert.Equal(2, Status.GetNrOfBoosters(1));
    }

    [Fact]
    public void LockedBoosterOpensTheUnavailablePopup()
    {
        Start();
        // At default progress Booster_2 is locked. While the info popup shows, a tap on the board
        // spends nothing, and the popup closes on its own within 6 seconds.
        Run("press Booster_2");
        Assert.Equal(new[] { "Info_PopUp" }, Popups());
        Assert.EndsWith("Booster 3", TextOf("Info_PopUp(Clone)/StoryText"));
        Run("tap 0 0");
        Assert.Equal(3, Status.GetNrOfBoosters(2));
        Run("wait 6");
        Assert.Empty(Popups());
    }

    [Fact]
    public void BoosterShopSellsForCoinsAndSendsToTheCoinShopWhenShort()
    {
        // Coin trace: 1760 - 250 = 1510 for one Board destroyer, then 1510 - 1500 = 10 for the
        // special pack. Starting from 3, 3, 3 and 1, the pack gives 20, 10, 7 and 3 boosters. With
        // 10 coins left, Button_0 cannot be bought and the coin shop opens instead.
        Progress(s => { s.lastPlayableLevel = 75; s.nrOfBoosters[3] = 0; s.coins = 1760; });
        Start();
        Run("press Booster_3");
        Assert.Equal(new[] { "ShopPopup_Boosters" }, Popups());
        Assert.Equal("250", TextOf("Button_3/Price"));
        Assert.Equal("Board destroyer", TextOf("Button_3/Name"));
        Assert.Equal("1500", TextOf("SpecialPack/Buy/ButtonText"));
        Run("press Button_3/Buy");
        Assert.Equal(1510, Status.Coins);
        Assert.Equal("1", TextOf("BoosterIcon_3/Counter/Count"));
        // The purchase is expected to reach the GameStatus save file at once, not only the
        // in-memory status.
        Assert.Contains("\"coins\": 1510", SavedFile("GameStatus"));
        Run("press SpecialPack/Buy");
        Assert.Equal(new[] { 23, 13, 10, 4 }, Enumerable.Range(0, 4).Select(Status.GetNrOfBoosters));
        Run("press Button_0/Buy");
        Assert.Equal(10, Status.Coins);
        Assert.Contains("ShopPopup_Coins", Popups());
        Run("press CloseButton", "press CloseButton_Shop");
        Assert.Empty(Popups());
        Assert.Equal("4", TextOf("Booster_3/Counter/Count"));
    }

    [Fact]
    public void BombPatternsFollowTheirTypeAndRadius()
    {
        var bombs = new BombsManager();
        // A radius-0 pattern is a 3×3 grid and radius 1 gives 5×5, so the side is 3 + 2×radius
        // with the bomb in the centre cell.
        Assert.Equal(new[] { new[] { 0, 1, 0 }, new[] { 0, 1, 0 }, new[] { 0, 1, 0 } }, bombs.AffectedElements(BombTypes.Vertical, 0));
        Assert.Equal(new[] { new[] { 0, 0, 0 }, new[] { 1, 1, 1 }, new[] { 0, 0, 0 } }, bombs.AffectedElements(BombTypes.Horizontal, 0));
        Assert.Equal(new[] { new[] { 0, 1, 0 }, new[] { 1, 1, 1 }, new[] { 0, 1, 0 } }, bombs.AffectedElements(BombTypes.Circular, 0));
        Assert.Equal(new[] { new[] { 1, 1, 1 }, new[] { 1, 1, 1 }, new[] { 1, 1, 1 } }, bombs.AffectedElements(BombTypes.DiagonalPlus, 0));
        int[][] circle = bombs.AffectedElements(BombTypes.Circular, 1);
        Assert.Equal(new[] { 0, 0, 1, 0, 0 }, circle[0]);
        Assert.Equal(new[] { 0, 1, 1, 1, 0 }, circle[1]);
        Assert.Equal(new[] { 1, 1, 1, 1, 1 }, circle[2]);
    }

    [Fact]
    public void CombinedBombsJoinBothPatternsAWiderRadius()
    {
        // Vertical at radius 1 (5×5) joined with Horizontal at radius 0 yields a 7×7 grid, one
        // ring wider. Column 3 is filled from top to bottom, and the middle row spans five cells.
        int[][] combined = new BombsManager().CombineBombResult(BombTypes.Vertical, 1, BombTypes.Horizontal, 0);
        Assert.Equal(7, combined.Length);
        Assert.All(combined, row => Assert.Equal(1, row[3]));
        Assert.Equal(new[] { 0, 1, 1, 1, 1, 1, 0 }, combined[3]);
        Assert.Equal(new[] { 0, 0, 0, 1, 0, 0, 0 }, combined[1]);
    }

    [Fact]
    public void BombDamageAndRadiusGrowWithUpgrades()
    {
        var status = new GameStatusTracker();
        status.AllBombUpgrades[1][0] = 4;
        Assert.Equal(30, status.GetBombDamage(1, 0));
        Assert.Equal(1, status.GetBombRadius(1, 0));
        Assert.Equal(2, status.GetNextBombRadius(1, 0));
        // The AllBombUpgrades[1][0] entry set above is read back as the level of the Vertical
        // bomb, while DiagonalPlus keeps level 0.
        Assert.Equal(4, status.GetBombLevel(1, BombTypes.Vertical));
        Assert.Equal(0, status.GetBombLevel(1, BombTypes.DiagonalPlus));
        status.SelectedBombs[1] = -1;
        // With no animal selected (-1), the radius still comes out as 1.
        Assert.Equal(1, status.GetBombRadius(1, -1));
    }
}
