using System;
using UnityEngine;

/// <summary>
/// The player's progress and the settings of the level being played. The public fields are the
/// progress: SaveGameStatus writes them and LoadGameStatus reads them back at the next start. The
/// [NonSerialized] fields are the game's rules; the level's own settings come from
/// Resources/Levels.json.
/// </summary>
[Serializable]
public class GameStatusTracker
{
    private const string fileName = "GameStatus";
    private const int upgradeCap = 20;
    private const int charactersPerColor = 2;

    /// <summary>
    /// The colour of the gems the player last started a chain with; the animal change tutorial shows
    /// its characters.
    /// </summary>
    public static int animalColor;

    public int currentLevel;
    public int lastPlayableLevel;
    public int coins = 300;
    public int totalDiamonds = 30;
    public int boosterIndex;
    public int animalReadyToUnlock = -1;
    public BoxTypes savedBoxType;
    public int[] nrOfBoosters = { 3, 3, 3, 3 };
    /// <summary>
    /// The character chosen for each colour, -1 for none; its bomb is the colour's bomb.
    /// </summary>
    public int[] SelectedBombs = { 0, 0, 0, 0, 0 };
    public int[][] AllBombUpgrades = Table(0);
    public int[][] NrOfCards = Table(0);
    public bool[][] lockedMonsters = { new[] { false, true }, new[] { false, true }, new[] { false, true }, new[] { false, true }, new[] { false, true } };

    [NonSerialized] public int[][] requiredNrOfCards = Table(10);
    [NonSerialized] public int[] boosterPrice = { 100, 150, 200, 250 };
    [NonSerialized] public int comboBoosterPrice = 1500;
    /// <summary>
    /// The level from which each booster can be used; the last entry is the combo pack's.
    /// </summary>
    [NonSerialized] public int[] boosterUnlockLevel = { 23, 38, 58, 75, 30 };
    /// <summary>
    /// Diamonds for the next upgrade of each character, by its upgrade level; 0 at the cap.
    /// </summary>
    [NonSerialized] public int[][][] price;
    [NonSerialized] public int minChainDimension = 2;
    [NonSerialized] public int gemsForGenerateBomb = 5;
    [NonSerialized] public int specialObjectsValue = 21;
    [NonSerialized] public Vector3 minColliderSize = new Vector3(0.5f, 0.5f, 1f);
    [NonSerialized] public Vector3 maxColliderSize = new Vector3(1f, 1f, 1f);
    [NonSerialized] private BombTypes[][] bombTypes =
    {
        new[] { BombTypes.Horizontal, BombTypes.Circular },
        new[] { BombTypes.Vertical, BombTypes.DiagonalPlus },
        new[] { BombTypes.Circular, BombTypes.Horizontal },
        new[] { BombTypes.DiagonalPlus, BombTypes.Vertical },
        new[] { BombTypes.Vertical, BombTypes.Circular }
    };

    private static LevelSettings[] levels;

    public GameStatusTracker()
    {
        price = new int[5][][];
        for (int color = 0; color < 5; color++)
        {
            price[color] = new int[charactersPerColor][];
            for (int character = 0; character < charactersPerColor; character++)
            {
                price[color][character] = new int[upgradeCap + 1];
                for (int level = 0; level < upgradeCap; level++)
                {
                    price[color][character][level] = 10 + 5 * level;
                }
            }
        }
    }

    private static int[][] Table(int value)
    {
        int[][] table = new int[5][];
        for (int i = 0; i < table.Length; i++)
        {
            table[i] = new int[charactersPerColor];
            for (int j = 0; j < charactersPerColor; j++)
            {
                table[i][j] = value;
            }
        }
        return table;
    }

    #region Progress

    public int CurrentLevel { get { return currentLevel; } set { currentLevel = value; } }
    public int LastPlayableLevel { get { return lastPlayableLevel; } set { lastPlayableLevel = value; } }
    public int Coins { get { return coins; } set { coins = value; } }
    public int TotalDiamonds { get { return totalDiamonds; } set { totalDiamonds = value; } }
    public int BoosterIndex { get { return boosterIndex; } set { boosterIndex = value; } }
    public BoxTypes SavedBoxType { get { return savedBoxType; } set { savedBoxType = value; } }
    /// <summary>
    /// colour * 2 + character of an animal unlocked at the end of a level, -1 when none waits to be
    /// shown.
    /// </summary>
    public int AnimalReadyToUnlock { get { return animalReadyToUnlock; } set { animalReadyToUnlock = value; } }

    public static GameStatusTracker LoadGameStatus()
    {
        return SaveManager.Load<GameStatusTracker>(fileName, SaveManager.gameSavePath);
    }

    public void SaveGameStatus()
    {
        SaveManager.Save(this, fileName, SaveManager.gameSavePath);
    }

    /// <summary>
    /// After a won level: the next level becomes playable and current, an animal whose cards are
    /// complete is unlocked, and the progress is saved.
    /// </summary>
    public void IncreaseLevel()
    {
        if (currentLevel == lastPlayableLevel)
        {
            lastPlayableLevel++;
        }
        currentLevel++;
        for (int color = 0; color < lockedMonsters.Length; color++)
        {
            for (int character = 0; character < charactersPerColor; character++)
            {
                if (lockedMonsters[color][character] && NrOfCards[color][character] >= requiredNrOfCards[color][character])
                {
                    lockedMonsters[color][character] = false;
                    animalReadyToUnlock = color * charactersPerColor + character;
                }
            }
        }
        SaveGameStatus();
    }

    /// <summary>
    /// Interstitial ads are not rebuilt here: no ad service is called.
    /// </summary>
    public void ShowInterstitial()
    {
        Debug.Log("Interstitial: no ad service");
    }

    #endregion

    #region Level

    public int NrOfMoves { get; set; }
    public int NrOfEnemies { get; set; }
    public int LevelDiamonds { get; set; }
    public int[][] HorizontalLevelWalls { get; private set; }
    public int[][] VerticalLevelWalls { get; private set; }

    /// <summary>
    /// The settings of the current level; past the last level, the last one.
    /// </summary>
    public LevelSettings CurrentSettings
    {
        get
        {
            if (levels == null)
            {
                levels = JsonUtility.FromJson<LevelSettings[]>(Resources.Load<TextAsset>("Levels").text);
            }
            return levels[Mathf.Min(currentLevel, levels.Length - 1)];
        }
    }

    public int EnergyPerLevel { get { return CurrentSettings.energy; } }

    /// <summary>
    /// Starts the current level: its moves, enemies and walls, and no diamonds won yet.
    /// </summary>
    public void LoadLevel()
    {
        LevelSettings level = CurrentSettings;
        NrOfMoves = level.moves;
        NrOfEnemies = level.enemies.Length;
        LevelDiamonds = 0;
        HorizontalLevelWalls = WallGrid(level.horizontalWalls, level.board.Length);
        VerticalLevelWalls = WallGrid(level.verticalWalls, level.board.Length);
    }

    private static int[][] WallGrid(int[][] walls, int size)
    {
        int[][] grid = new int[size][];
        for (int i = 0; i < size; i++)
        {
            grid[i] = new int[size];
        }
        foreach (int[] wall in walls)
        {
            grid[wall[0]][wall[1]] = wall[2];
        }
        return grid;
    }

    public bool CurrentLevelHasStory() { return !string.IsNullOrEmpty(CurrentSettings.storyPopup); }
    public bool CurrentLevelHasGoals() { return CurrentSettings.goalsPanel; }

    public string GetCorrectTutorialPopup()
    {
        return CurrentLevelHasStory() ? CurrentSettings.storyPopup : PopupNames.TutorialPopupNoImage.ToString();
    }

    #endregion

    #region Boosters

    public int GetNrOfBoosters(int index) { return nrOfBoosters[index]; }

    /// <summary>
    /// Adds change (negative to spend) to the boosters of that index.
    /// </summary>
    public void SetNrOfBoosters(int index, int change) { nrOfBoosters[index] += change; }

    public bool BoosterIsAvailable(int index) { return lastPlayableLevel >= boosterUnlockLevel[index]; }
    public int GetUnlockLevel(int index) { return boosterUnlockLevel[index]; }

    #endregion

    #region Animals and bombs

    /// <summary>
    /// character -1 means the colour's chosen character.
    /// </summary>
    private int Character(int color, int character)
    {
        return character < 0 ? SelectedBombs[color] : character;
    }

    public BombTypes GetBombType(int color, int character)
    {
        return bombTypes[color][Mathf.Max(0, Character(color, character))];
    }

    public Bomb GetBomb(int color)
    {
        return new Bomb { color = (GemObjects)color, type = GetBombType(color, -1) };
    }

    /// <summary>
    /// The upgrade level of the colour's character whose bomb is of that type.
    /// </summary>
    public int GetBombLevel(int color, BombTypes type)
    {
        for (int character = 0; character < charactersPerColor; character++)
        {
            if (bombTypes[color][character] == type)
            {
                return AllBombUpgrades[color][character];
            }
        }
        return 0;
    }

    /// <summary>
    /// 0 to 3: one stage for every five upgrades.
    /// </summary>
    public int GetVisualBombUpgrade(int color, int character)
    {
        int chosen = Character(color, character);
        return chosen < 0 ? 0 : VisualUpgrade(AllBombUpgrades[color][chosen]);
    }

    private static int VisualUpgrade(int upgrades)
    {
        return Mathf.Min(upgrades / 5, 3);
    }

    public int BombDamage(int upgradeLevel) { return 10 + 5 * upgradeLevel; }
    public int GetBombDamage(int color, int character) { return BombDamage(AllBombUpgrades[color][Character(color, character)]); }
    public int GetNextBombDamage(int color, int character) { return BombDamage(AllBombUpgrades[color][Character(color, character)] + 1); }

    /// <summary>
    /// A gem's damage: 1, and 1 more for each upgrade of the colour's characters.
    /// </summary>
    public int GetFruitDamage(int color)
    {
        int damage = 1;
        foreach (int upgrades in AllBombUpgrades[color])
        {
            damage += upgrades;
        }
        return damage;
    }

    public int GetNextFruitDamage(int color) { return GetFruitDamage(color) + 1; }
    public int GetBombRadius(int color, int character) { return BombsManager.Radius(GetVisualBombUpgrade(color, character)); }

    public int GetNextBombRadius(int color, int character)
    {
        return BombsManager.Radius(VisualUpgrade(AllBombUpgrades[color][Character(color, character)] + 1));
    }

    public string GetAnimalName(int color, int character)
    {
        return Singleton<GameManager>.Instance.TextLoader.GetText("animal" + color + "_" + character + "_id");
    }

    public bool MonsterIsLocked(int color, int character) { return lockedMonsters[color][character]; }

    /// <summary>
    /// True when the character is unlocked, below the cap and its next upgrade is affordable.
    /// </summary>
    public bool UpgradesAreAvailable(int color, int character)
    {
        int level = AllBombUpgrades[color][character];
        return !MonsterIsLocked(color, character) && level < upgradeCap && totalDiamonds >= price[color][character][level];
    }

    public bool ColorUpgradesAreAvailable(int color)
    {
        for (int character = 0; character < charactersPerColor; character++)
        {
            if (UpgradesAreAvailable(color, character))
            {
                return true;
            }
        }
        return false;
    }

    #endregion
}
