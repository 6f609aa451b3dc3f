using UnityEngine;

public static class PrizeManager
{
    /// <summary>
    /// Draws the box a won level gives: of 100 draws about 40 Wood, 30 Bronze, 15 Silver, 10 Gold,
    /// 4 Puzzle and 1 Ultimate.
    /// </summary>
    public static BoxTypes GetBoxType()
    {
        int[] chances = { 40, 30, 15, 10, 4, 1 };
        int draw = Random.Range(0, 100);
        for (int i = 0; i < chances.Length; i++)
        {
            if (draw < chances[i])
            {
                return (BoxTypes)i;
            }
            draw -= chances[i];
        }
        return BoxTypes.Wood;
    }
}
