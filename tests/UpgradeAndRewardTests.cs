/*
 * Drives character upgrades, the coin and diamond shops, card unlocks, animal switching and level
 * rewards through scripted UI input, then checks on-screen text, open popups and the saved Status
 * values. Each test either seeds saved progress with Progress before Start, or starts a scene and
 * plays it with Run commands. Quitting the host and calling Start again checks that a result
 * survives a restart.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class UpgradeAndRewardTests : GameTest
{
    /// <summary>
    /// The character buttons are numbered from one, so character 0 is opened with "press 1".
    /// </summary>
    private void OpenUpgrade(int color, int character)
    {
        Start("Map");
        Run("press UpgradesButton", "press Color_" + color, "press " + (character + 1));
    }

    [Fact]
    public void UpgradeSpendsDiamondsAndRaisesTheCharacter()
    {
        // At level 0 the price is 10, so one upgrade takes the starting balance down to 20 and
        // lifts the price to 15 and bomb damage from 10 to 15.
        OpenUpgrade(3, 0);
        Assert.Equal("10", TextOf("CharacterUpgrade/BombDamage"));
        Assert.Equal("10", TextOf("CharacterUpgrade/Price"));
        Run("press UpgradeButton");
        Assert.Equal(20, Status.TotalDiamonds);
        Assert.Equal("15", TextOf("CharacterUpgrade/BombDamage"));
        Assert.Equal("2", TextOf("CharacterUpgrade/FruitDamage"));
        Assert.Equal("15", TextOf("CharacterUpgrade/Price"));
        Assert.True(GameObject.Find("UpgradePips/Pip0").activeSelf);
        Run("press ExitButton");
        Assert.Empty(Popups());
        Assert.Equal("Canvas", GameObject.Find("TopInterface(Clone)").transform.parent.name);
        // The restart checks that upgrade level 1 and the 20 diamonds were saved, not just shown.
        host.Quit();
        Start("Map");
        Assert.Equal(1, Status.AllBombUpgrades[3][0]);
        Assert.Equal("20", TextOf("TopInterface(Clone)/Diamonds"));
    }

    [Fact]
    public void UpgradeShortOfDiamondsOpensTheDiamondShop()
    {
        // Five diamonds is below the price of 10, so the press opens the diamond shop and changes
        // neither the balance nor the upgrade level.
        Progress(s => s.totalDiamonds = 5);
        OpenUpgrade(3, 0);
        Run("press UpgradeButton");
        Assert.Contains("ShopPopup_Diamonds", Popups());
        Assert.Equal(5, Status.TotalDiamonds);
        Assert.Equal(0, Status.AllBombUpgrades[3][0]);
    }

    [Fact]
    public void UpgradeStopsAtTheCap()
    {
        // Level 19 is one step below the cap of 20, so one upgrade at price 105 leaves 200 - 105 =
        // 95.
        Progress(s => { s.AllBombUpgrades[3][0] = 19; s.totalDiamonds = 200; });
        OpenUpgrade(3, 0);
        Assert.Equal("105", TextOf("CharacterUpgrade/Price"));
        Assert.Equal("4", TextOf("CharacterUpgrade/BombRadius"));
        Run("press UpgradeButton");
        Assert.Equal(95, Status.TotalDiamonds);
        // At the cap the price and next-damage fields show "-", and a second press spends nothing
        // and keeps the level at 20.
        Assert.Equal("-", TextOf("CharacterUpgrade/Price"));
        Assert.Equal("-", TextOf("CharacterUpgrade/NextBombDamage"));
        Run("press UpgradeButton");
        Assert.Equal(95, Status.TotalDiamonds);
        Assert.Equal(20, Status.AllBombUpgrades[3][0]);
    }

    [Fact]
    public void UpgradeIsAvailableOnlyWhenUnlockedBelowTheCapAndAffordable()
    {
        // Ten diamonds covers the level-0 price, so character 0 of color 0 can be upgraded but
        // character 1 cannot.
        var status = new GameStatusTracker { totalDiamonds = 10 };
        Assert.True(status.UpgradesAreAvailable(0, 0));
        Assert.False(status.UpgradesAreAvailable(0, 1));
        // At 9 diamonds, one short of that price, no character of color 0 counts as upgradable.
        status.totalDiamonds = 9;
        Assert.False(status.ColorUpgradesAreAvailable(0));
        status.totalDiamonds = 1000;
        // With 1000 diamonds, level 20 still blocks upgrades because it is the cap, and it maps to
        // visual stage 3.
        status.AllBombUpgrades[0][0] = 20;
        Assert.False(status.UpgradesAreAvailable(0, 0));
        Assert.Equal(3, status.GetVisualBombUpgrade(0, 0));
    }

    [Fact]
    public void ShopButtonsOpenTheCoinAndDiamondShops()
    {
        Start("Map");
        Run("press CoinsButton");
        Assert.Equal(new[] { "ShopPopup_Coins" }, Popups());
        Run("press CloseButton", "press DiamondsButton");
        Assert.Equal(new[] { "ShopPopup_Diamonds" }, Popups());
        Run("press CloseButton", "press UpgradesButton", "press UpgradePopup(Clone)/TopInterface(Clone)/CoinsButton");
        Assert.Contains("ShopPopup_Coins", Popups());
    }

    [Fact]
    public void LockedCharacterShowsItsCardsAndUnlocksWhenTheyAreComplete()
    {
        Progress(s => { s.NrOfCards[2][1] = 5; s.NrOfCards[1][1] = 9; });
        Start("Map");
        Run("press UpgradesButton");
        // 5 of 10 cards shows as "5/10" and half-fills the green bar.
        Assert.Equal("5/10", TextOf("2/Cards"));
        Assert.Equal(0.5f, GameObject.Find("2/GreenBar").GetComponent<UnityEngine.UI.Image>().fillAmount);
        host.Quit();
        // With all 10 cards, winning a level unlocks character 1 of color 2, while 9 cards leave
        // character 1 of color 1 locked.
        Progress(s => s.NrOfCards[2][1] = 10);
        Start();
        WinLevelZero();
        Assert.False(Status.MonsterIsLocked(2, 1));
        Assert.True(Status.MonsterIsLocked(1, 1));
        host.Quit();
        // On the next start the unlock popup appears, the new character is selected and
        // AnimalReadyToUnlock is reset to -1.
        Start();
        Assert.Equal(new[] { "BombPopup" }, Popups());
        Assert.Equal(1, Status.SelectedBombs[2]);
        Assert.Equal(-1, Status.AnimalReadyToUnlock);
    }

    [Fact]
    public void MonsterShowsTheStagesOfItsVisualUpgrade()
    {
        Progress(s => s.AllBombUpgrades[3][0] = 10);
        OpenUpgrade(3, 0);
        var monster = Object.FindObjectOfType<MonsterUpgradeScript>();
        // At level 10 the first three stages have added their objects, but only the third has
        // replaced one.
        Assert.Equal(new[] { true, true, true, false }, monster.visualUpgrades.Select(v => v.objectsToAdd[0].activeSelf));
        Assert.Equal(new[] { false, false, true, false }, monster.visualUpgrades.Select(v => v.objectsToReplace[0].activeSelf));
    }

    [Fact]
    public void ChangeTapsSwitchTheAnimalAndCloseTheTutorial()
    {
        Progress(s => { s.currentLevel = 1; s.lockedMonsters[0][1] = false; });
        Start();
        Run("press StartButton_MissionPanel", "press TapToContinue");
        Assert.Equal(new[] { "AnimalChangeTutorial" }, Popups());
        // Each Change tap toggles the selected animal of its color and updates the top sprite. The
        // second tap also closes the tutorial.
        Run("press Change_0");
        Assert.Equal(1, Status.SelectedBombs[0]);
        Assert.Equal("Character0_1_u0", Level.TopPartController.animals[0].sprite.name);
        Run("press Change_1");
        Assert.Equal(0, Status.SelectedBombs[1]);
        Assert.Empty(Popups());
    }

    [Fact]
    public void CompletedLevelShowsTheRewardBoxWithItsSoundAndThePrizePopup()
    {
        Start();
        Run("press Intro", "press Intro", "chain 0 0 0 1 0 2 0 3 0 4", "chain 2 3 3 2 4 3", "touch 5 3", "drag 5 4", "drag 5 5");
        // Releasing the pointer ends the drag, and 60 steps of 0.05 s give the prize sound up to
        // three seconds to start.
        Input.SetPointer(Input.mousePosition, false);
        Assert.Contains(Enumerable.Range(0, 60).Select(_ => { Engine.Run(0.05f); return host.Screen(); }), s => s.Contains("sounds: BackgroundMusicMap, BidDiamondPrizeAppear"));
        Run("press MenuButton_LevelCompleted");
        Assert.Equal(new[] { "BoxPrizePopup" }, Popups());
        Run("press ContinueButton_EndScreen");
        Assert.Empty(Popups());
    }

    [Fact]
    public void BrokenTreasureChestGivesItsDiamonds()
    {
        Progress(s => { s.currentLevel = 1; s.lastPlayableLevel = 23; });
        Start();
        // The booster tap at 4 3 breaks the chest, which adds 5 diamonds to the level total and to
        // both counters.
        Run("press StartButton_MissionPanel", "press TapToContinue", "press Change_2", "press Change_2", "press Booster_0", "tap 4 3");
        Assert.Equal(5, Status.LevelDiamonds);
        Assert.Equal("5", GameObject.Find("RewardDiamond(Clone)/Text").GetComponent<TextMesh>().text);
        Assert.Equal("5", GameObject.Find("TreasureChest_Gems(Clone)/Counter/Text").GetComponent<TextMesh>().text);
    }
}
