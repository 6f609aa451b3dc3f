/// <summary>
/// The cells a bomb explodes on, as a square pattern centred on the bomb: 1 for a cell that is hit.
/// A bomb's radius is 1 plus its visual upgrade.
/// </summary>
public class BombsManager
{
    public static int Radius(int visualUpgrade)
    {
        return 1 + visualUpgrade;
    }

    /// <summary>
    /// Vertical hits its column, Horizontal its row, Circular the cells within the radius and
    /// DiagonalPlus its row, column and both diagonals, each as far as the radius.
    /// </summary>
    public int[][] AffectedElements(BombTypes type, int visualUpgrade)
    {
        int radius = Radius(visualUpgrade);
        int size = 2 * radius + 1;
        int[][] pattern = new int[size][];
        for (int i = 0; i < size; i++)
        {
            pattern[i] = new int[size];
            for (int j = 0; j < size; j++)
            {
                int dy = i - radius;
                int dx = j - radius;
                bool hit = false;
                switch (type)
                {
                    case BombTypes.Vertical: hit = dx == 0; break;
                    case BombTypes.Horizontal: hit = dy == 0; break;
                    case BombTypes.Circular: hit = dx * dx + dy * dy <= radius * radius; break;
                    case BombTypes.DiagonalPlus: hit = dx == 0 || dy == 0 || dx == dy || dx == -dy; break;
                }
                pattern[i][j] = hit ? 1 : 0;
            }
        }
        return pattern;
    }

    /// <summary>
    /// Two bombs chained together explode as one: both patterns, each a radius wider, on one centre.
    /// </summary>
    public int[][] CombineBombResult(BombTypes type1, int visualUpgrade1, BombTypes type2, int visualUpgrade2)
    {
        int[][] first = AffectedElements(type1, visualUpgrade1 + 1);
        int[][] second = AffectedElements(type2, visualUpgrade2 + 1);
        if (first.Length < second.Length)
        {
            int[][] larger = second;
            second = first;
            first = larger;
        }
        int offset = (first.Length - second.Length) / 2;
        for (int i = 0; i < second.Length; i++)
        {
            for (int j = 0; j < second.Length; j++)
            {
                first[i + offset][j + offset] |= second[i][j];
            }
        }
        return first;
    }
}
