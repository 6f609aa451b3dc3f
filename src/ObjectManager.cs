using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the board of the current level and keeps it. levelMatrix[row][column] always holds an
/// object for every cell; a cell emptied by a move keeps its hidden object until FillEmptyCells
/// lets the objects above fall into it and new gems fill in from the top. Gems and bombs are the
/// types below specialObjectsValue; boxes, logs and chests (up to Unmovable1) are blockers that
/// take one hit from each gem collected beside them (or a bomb on them) and break, unmovable
/// objects never break, and honey falls like a gem and is collected at the bottom row.
/// </summary>
public class ObjectManager : MonoBehaviour
{
    public GameObject[][] levelMatrix;
    private bool[][] emptyCells;
    private bool[][] bonusCells;
    private int[][] sand;
    private GameObject[][] sandObjects;
    private readonly Dictionary<string, WallScript> walls = new Dictionary<string, WallScript>();
    private const int chestDiamonds = 5;

    private GameStatusTracker GameStatus
    {
        get { return Singleton<GameManager>.Instance.GameStatus; }
    }

    private int Size
    {
        get { return levelMatrix.Length; }
    }

    public void BuildBoard()
    {
        LevelSettings level = GameStatus.CurrentSettings;
        int size = level.board.Length;
        levelMatrix = new GameObject[size][];
        emptyCells = new bool[size][];
        bonusCells = new bool[size][];
        sand = new int[size][];
        sandObjects = new GameObject[size][];
        AnimationManager.uniqueColumns = new bool[size];
        for (int row = 0; row < size; row++)
        {
            levelMatrix[row] = new GameObject[size];
            emptyCells[row] = new bool[size];
            bonusCells[row] = new bool[size];
            sand[row] = new int[size];
            sandObjects[row] = new GameObject[size];
            for (int column = 0; column < size; column++)
            {
                int type = level.board[row][column];
                levelMatrix[row][column] = CreateObject(type < 0 ? Random.Range(0, 5) : type, row, column);
            }
        }
        foreach (int[] cell in level.sand)
        {
            sand[cell[0]][cell[1]] = cell[2];
            sandObjects[cell[0]][cell[1]] = CreateSprite(((SandObjects)(cell[2] - 1)).ToString(), CellPosition(cell[0], cell[1]));
        }
        foreach (int[] cell in level.bonus)
        {
            bonusCells[cell[0]][cell[1]] = true;
            CreateSprite(WaterObjects.BonusZone0.ToString(), CellPosition(cell[0], cell[1]));
        }
        CreateWalls(GameStatus.HorizontalLevelWalls, true);
        CreateWalls(GameStatus.VerticalLevelWalls, false);
    }

    public Vector3 CellPosition(int row, int column)
    {
        float middle = (Size - 1) / 2f;
        return new Vector3(column - middle, middle - row, 0f);
    }

    private GameObject CreateSprite(string spriteName, Vector3 position)
    {
        GameObject obj = new GameObject(spriteName);
        obj.transform.SetParent(transform, false);
        obj.transform.localPosition = position;
        obj.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/Board/" + spriteName);
        return obj;
    }

    /// <summary>
    /// A cell's object: its LevelObject and collider on the root, its picture and animator two levels
    /// down, where ProcessUserInput looks for them.
    /// </summary>
    private GameObject CreateObject(int type, int row, int column)
    {
        string objectName = ObjectName(type);
        GameObject obj = new GameObject(objectName);
        obj.transform.SetParent(transform, false);
        obj.transform.localPosition = CellPosition(row, column);
        GameObject holder = new GameObject("Holder");
        holder.transform.SetParent(obj.transform, false);
        GameObject visual = new GameObject("Visual");
        visual.transform.SetParent(holder.transform, false);
        SpriteRenderer spriteRenderer = visual.AddComponent<SpriteRenderer>();
        visual.AddComponent<Animator>();
        LevelObject levelObject = obj.AddComponent<LevelObject>();
        levelObject.row = row;
        levelObject.column = column;
        levelObject.spriteRenderer = spriteRenderer;
        BoxCollider boxCollider = obj.AddComponent<BoxCollider>();
        boxCollider.size = GameStatus.maxColliderSize;
        SetType(obj, type);
        if (type == (int)GemObjects.TreasureChest_Gems)
        {
            Instantiate(Resources.Load<GameObject>("Objects/" + objectName)).transform.SetParent(holder.transform, false);
        }
        return obj;
    }

    private string ObjectName(int type)
    {
        return (type < GameStatus.specialObjectsValue ? "cub_" : string.Empty) + (GemObjects)type;
    }

    /// <summary>
    /// Gives the object a type: its name, colour, life, picture and, for a bomb, the bomb of its
    /// colour's chosen character.
    /// </summary>
    private void SetType(GameObject obj, int type)
    {
        LevelObject levelObject = obj.GetComponent<LevelObject>();
        string typeName = ((GemObjects)type).ToString();
        obj.name = ObjectName(type);
        levelObject.type = type;
        levelObject.gemColor = type < GameStatus.specialObjectsValue ? type % 10 : (int)GemObjects.Null;
        levelObject.life = System.Enum.IsDefined(typeof(GemObjectsLife), typeName) ? (int)System.Enum.Parse(typeof(GemObjectsLife), typeName) : 1;
        levelObject.spriteRenderer.sprite = Resources.Load<Sprite>("Textures/Objects/" + obj.name);
        levelObject.originalTexture = levelObject.spriteRenderer.sprite;
        obj.GetComponent<BoxCollider>().enabled = type < GameStatus.specialObjectsValue;
        if (type >= (int)GemObjects.Bomb1 && type <= (int)GemObjects.Bomb5)
        {
            obj.AddComponent<LevelBomb>().bomb = GameStatus.GetBomb(type % 10);
        }
    }

    #region Walls

    private void CreateWalls(int[][] grid, bool horizontal)
    {
        for (int row = 0; row < grid.Length; row++)
        {
            for (int column = 0; column < grid[row].Length; column++)
            {
                if (grid[row][column] > 0)
                {
                    walls[WallKey(horizontal, row, column)] = CreateWall(grid[row][column], CellPosition(row, column) + (horizontal ? new Vector3(0f, -0.5f, 0f) : new Vector3(0.5f, 0f, 0f)));
                }
            }
        }
    }

    private static string WallKey(bool horizontal, int row, int column)
    {
        return (horizontal ? "H" : "V") + row + "_" + column;
    }

    /// <summary>
    /// A wall of that life (WallObjectsLife): one picture a life left, and two parts shown when it
    /// breaks.
    /// </summary>
    private WallScript CreateWall(int life, Vector3 position)
    {
        string wallName = ((WallObjectsLife)life).ToString();
        GameObject obj = CreateSprite(wallName, position);
        WallScript wall = obj.AddComponent<WallScript>();
        GameObject picture = new GameObject("Picture");
        picture.transform.SetParent(obj.transform, false);
        wall.spriteRenderer = picture.AddComponent<SpriteRenderer>();
        int states = life < 1000 ? life : 0;
        wall.states = new Sprite[states];
        for (int i = 0; i < states; i++)
        {
            wall.states[i] = Resources.Load<Sprite>("Textures/Board/" + wallName + "_" + (i + 1));
        }
        wall.wallParts = new GameObject[2];
        for (int i = 0; i < wall.wallParts.Length; i++)
        {
            wall.wallParts[i] = new GameObject("Part" + i);
            wall.wallParts[i].transform.SetParent(obj.transform, false);
            wall.wallParts[i].SetActive(false);
        }
        return wall;
    }

    /// <summary>
    /// True when a wall stands between the two cells. A diagonal step is walled off only when both
    /// ways around its corner are.
    /// </summary>
    public bool HasWall(int column1, int row1, int column2, int row2)
    {
        if (row1 == row2 && Mathf.Abs(column1 - column2) == 1)
        {
            return GameStatus.VerticalLevelWalls[row1][Mathf.Min(column1, column2)] > 0;
        }
        if (column1 == column2 && Mathf.Abs(row1 - row2) == 1)
        {
            return GameStatus.HorizontalLevelWalls[Mathf.Min(row1, row2)][column1] > 0;
        }
        if (row1 == row2 || column1 == column2)
        {
            return false;
        }
        bool throughRow = HasWall(column1, row1, column2, row1) || HasWall(column2, row1, column2, row2);
        bool throughColumn = HasWall(column1, row1, column1, row2) || HasWall(column1, row2, column2, row2);
        return throughRow && throughColumn;
    }

    private void DamageWall(int column1, int row1, int column2, int row2)
    {
        bool horizontal = column1 == column2;
        int row = Mathf.Min(row1, row2);
        int column = Mathf.Min(column1, column2);
        int[][] grid = horizontal ? GameStatus.HorizontalLevelWalls : GameStatus.VerticalLevelWalls;
        if (grid[row][column] >= (int)WallObjectsLife.Wall2)
        {
            return;
        }
        grid[row][column]--;
        WallScript wall = walls[WallKey(horizontal, row, column)];
        wall.StartAnimation(grid[row][column]);
        if (grid[row][column] == 0)
        {
            Singleton<GameManager>.Instance.SoundLoader.AddFxSound(SoundNames.WallBreak, false);
            Destroy(wall.gameObject, 1f);
        }
    }

    #endregion

    #region Moves

    public bool HasBonus(int row, int column)
    {
        return bonusCells[row][column];
    }

    public void SetEmpty(GameObject obj)
    {
        LevelObject levelObject = obj.GetComponent<LevelObject>();
        emptyCells[levelObject.row][levelObject.column] = true;
        AnimationManager.uniqueColumns[levelObject.column] = true;
    }

    /// <summary>
    /// A collected cell wears down its sand. A gem collected in a chain also hits the blockers beside
    /// it, or the wall between them; a cell hit by a bomb takes the hit itself.
    /// </summary>
    public void UpdateDestroyableItems(int row, int column, bool hitByBomb)
    {
        if (sand[row][column] > 0)
        {
            sand[row][column]--;
            Destroy(sandObjects[row][column]);
            if (sand[row][column] > 0)
            {
                sandObjects[row][column] = CreateSprite(((SandObjects)(sand[row][column] - 1)).ToString(), CellPosition(row, column));
            }
            else
            {
                Singleton<LevelManager>.Instance.GoalManagerRef.Collect(GoalType.ClearSand, GemObjects.Null, 1);
            }
        }
        if (hitByBomb)
        {
            DamageCell(row, column);
            return;
        }
        int[][] sides = { new[] { -1, 0 }, new[] { 1, 0 }, new[] { 0, -1 }, new[] { 0, 1 } };
        foreach (int[] side in sides)
        {
            int nextRow = row + side[0];
            int nextColumn = column + side[1];
            if (nextRow < 0 || nextRow >= Size || nextColumn < 0 || nextColumn >= Size)
            {
                continue;
            }
            if (HasWall(column, row, nextColumn, nextRow))
            {
                DamageWall(column, row, nextColumn, nextRow);
            }
            else
            {
                DamageCell(nextRow, nextColumn);
            }
        }
    }

    private void DamageCell(int row, int column)
    {
        GameObject obj = levelMatrix[row][column];
        LevelObject levelObject = obj.GetComponent<LevelObject>();
        if (emptyCells[row][column] || levelObject.type < GameStatus.specialObjectsValue || levelObject.type >= (int)GemObjects.Unmovable1)
        {
            return;
        }
        levelObject.life--;
        if (levelObject.life > 0)
        {
            levelObject.spriteRenderer.sprite = Resources.Load<Sprite>("Textures/Objects/" + obj.name + "_" + levelObject.life);
            return;
        }
        Singleton<GameManager>.Instance.SoundLoader.AddFxSound(SoundNames.boxBreak, false);
        if (levelObject.type == (int)GemObjects.TreasureChest_Gems)
        {
            OpenChest(obj);
        }
        else
        {
            Singleton<LevelManager>.Instance.GoalManagerRef.Collect(GoalType.DestroyBox, GemObjects.Null, 1);
        }
        SetEmpty(obj);
        obj.SetActive(false);
    }

    /// <summary>
    /// A broken treasure chest counts up its diamonds, which the level adds to its winnings.
    /// </summary>
    private void OpenChest(GameObject obj)
    {
        TreasureChestScript chest = obj.GetComponentInChildren<TreasureChestScript>();
        chest.transform.SetParent(transform, true);
        chest.AnimateText(chestDiamonds, true);
        Destroy(chest.gameObject, 3f);
        GameObject reward = Instantiate(Resources.Load<GameObject>("Objects/RewardDiamond"));
        reward.transform.position = obj.transform.position;
        reward.GetComponent<RewardDiamondScript>().SetText(chestDiamonds);
        GameStatus.LevelDiamonds += chestDiamonds;
    }

    /// <summary>
    /// Turns the cell's gem into a bomb of its colour.
    /// </summary>
    public void AddBomb(int color, int row, int column)
    {
        SetType(levelMatrix[row][column], (int)GemObjects.Bomb1 + color);
        emptyCells[row][column] = false;
    }

    /// <summary>
    /// In each column, the objects that are not blockers fall to the bottom of their stretch between
    /// blockers, and new gems fill the cells left above them.
    /// </summary>
    public void FillEmptyCells()
    {
        for (int column = 0; column < Size; column++)
        {
            int bottom = Size - 1;
            for (int row = Size - 1; row >= -1; row--)
            {
                if (row == -1 || IsFixed(row, column))
                {
                    FillStretch(column, row + 1, bottom);
                    bottom = row - 1;
                }
            }
            AnimationManager.uniqueColumns[column] = false;
        }
    }

    private bool IsFixed(int row, int column)
    {
        int type = levelMatrix[row][column].GetComponent<LevelObject>().type;
        return !emptyCells[row][column] && type >= GameStatus.specialObjectsValue && type != (int)GemObjects.Honey;
    }

    private void FillStretch(int column, int top, int bottom)
    {
        List<GameObject> falling = new List<GameObject>();
        for (int row = bottom; row >= top; row--)
        {
            if (emptyCells[row][column])
            {
                Destroy(levelMatrix[row][column]);
            }
            else
            {
                falling.Add(levelMatrix[row][column]);
            }
        }
        int target = bottom;
        foreach (GameObject obj in falling)
        {
            Place(obj, target--, column);
        }
        for (int above = 1; target >= top; target--, above++)
        {
            GameObject gem = CreateObject(Random.Range(0, 5), target, column);
            gem.transform.localPosition = CellPosition(top - above, column);
            Place(gem, target, column);
        }
    }

    private void Place(GameObject obj, int row, int column)
    {
        LevelObject levelObject = obj.GetComponent<LevelObject>();
        levelMatrix[row][column] = obj;
        emptyCells[row][column] = false;
        levelObject.row = row;
        levelObject.column = column;
        Singleton<LevelManager>.Instance.AnimationManagerRef.FallAnimation(obj, CellPosition(row, column));
    }

    /// <summary>
    /// Collects the honey that has reached the bottom row; true when there was some.
    /// </summary>
    public bool CollectHoney()
    {
        bool collected = false;
        for (int column = 0; column < Size; column++)
        {
            GameObject obj = levelMatrix[Size - 1][column];
            if (!emptyCells[Size - 1][column] && obj.GetComponent<LevelObject>().type == (int)GemObjects.Honey)
            {
                SetEmpty(obj);
                Singleton<LevelManager>.Instance.AnimationManagerRef.HoneyCollectedAnimation(obj);
                Singleton<LevelManager>.Instance.GoalManagerRef.Collect(GoalType.CollectHoney, GemObjects.Null, 1);
                collected = true;
            }
        }
        return collected;
    }

    #endregion

    #region Hints and boosters

    /// <summary>
    /// Plays the hint animation on the first chain of three that the board holds.
    /// </summary>
    public void ShowSolution()
    {
        for (int row = 0; row < Size; row++)
        {
            for (int column = 0; column < Size; column++)
            {
                List<GameObject> chain = new List<GameObject>();
                if (FindChain(row, column, chain))
                {
                    foreach (GameObject gem in chain)
                    {
                        gem.transform.GetChild(0).GetChild(0).GetComponent<Animator>().SetTrigger("Hint");
                    }
                    return;
                }
            }
        }
    }

    private bool FindChain(int row, int column, List<GameObject> chain)
    {
        GameObject gem = levelMatrix[row][column];
        LevelObject levelObject = gem.GetComponent<LevelObject>();
        if (chain.Contains(gem) || emptyCells[row][column] || levelObject.type >= (int)GemObjects.Bomb1
            || (chain.Count > 0 && chain[0].GetComponent<LevelObject>().gemColor != levelObject.gemColor))
        {
            return false;
        }
        chain.Add(gem);
        if (chain.Count > GameStatus.minChainDimension)
        {
            return true;
        }
        for (int nextRow = row - 1; nextRow <= row + 1; nextRow++)
        {
            for (int nextColumn = column - 1; nextColumn <= column + 1; nextColumn++)
            {
                if (nextRow >= 0 && nextRow < Size && nextColumn >= 0 && nextColumn < Size && !HasWall(column, row, nextColumn, nextRow) && FindChain(nextRow, nextColumn, chain))
                {
                    return true;
                }
            }
        }
        chain.Remove(gem);
        return false;
    }

    /// <summary>
    /// What the selected booster does to the touched gem (Boosters order): the cross takes its row
    /// and column, the colour booster every gem of its colour, the board destroyer every other cell;
    /// the shuffle gives every plain gem a new colour and takes nothing.
    /// </summary>
    public void GetBoosterAffectedDiamonds(GameObject touched, ref List<GameObject> chain, ref List<LevelObject> affected)
    {
        LevelObject target = touched.GetComponent<LevelObject>();
        Boosters booster = (Boosters)GameStatus.boosterIndex;
        if (booster == Boosters.ShuffleBooster)
        {
            Shuffle();
            return;
        }
        chain.Add(touched);
        foreach (GameObject[] row in levelMatrix)
        {
            foreach (GameObject obj in row)
            {
                LevelObject cell = obj.GetComponent<LevelObject>();
                bool hit = booster == Boosters.BoardDestroyerBooster
                    || (booster == Boosters.PlusBooster && (cell.row == target.row || cell.column == target.column))
                    || (booster == Boosters.ColorBooster && cell.gemColor == target.gemColor);
                if (hit && obj != touched && !emptyCells[cell.row][cell.column])
                {
                    affected.Add(cell);
                }
            }
        }
    }

    private void Shuffle()
    {
        foreach (GameObject[] row in levelMatrix)
        {
            foreach (GameObject obj in row)
            {
                LevelObject cell = obj.GetComponent<LevelObject>();
                if (cell.type < (int)GemObjects.Bomb1)
                {
                    SetType(obj, Random.Range(0, 5));
                    obj.transform.GetChild(0).GetChild(0).GetComponent<Animator>().SetTrigger("Shuffle");
                }
            }
        }
    }

    #endregion
}
