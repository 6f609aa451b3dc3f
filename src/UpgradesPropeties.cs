/*
 * Pairs a colour name with a hex colour string, parses the string into a Color at construction and
 * keeps the original text.
 */
using UnityEngine;

public class UpgradesPropeties
{
    public Color color;
    public ColourProperties colorName;
    public string hexaColor;

    public UpgradesPropeties(string _hexaColor, ColourProperties _colorName)
    {
        color = ConvertColour(_hexaColor);
        hexaColor = _hexaColor;
        colorName = _colorName;
    }

   Color ConvertColour(string _hexaColor)
    {
        // Reads the first six characters as RR, GG and BB hex pairs with alpha fixed at 255; for
        // example, FF8000 gives 255, 128, 0. A string shorter than six characters throws.
        byte r = byte.Parse(_hexaColor.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(_hexaColor.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(_hexaColor.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);

        return new Color32(r, g, b, 255);
    }
}
