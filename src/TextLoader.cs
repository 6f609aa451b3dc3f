using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts by id, read from Resources/Texts/EN.txt (one "id=text" a line, \n for a line
/// break). An id the file does not hold is shown as it is.
/// </summary>
public class TextLoader
{
    private Dictionary<string, string> texts;

    public string GetText(string id)
    {
        if (texts == null)
        {
            texts = new Dictionary<string, string>();
            foreach (string line in Resources.Load<TextAsset>("Texts/EN").text.Split('\n'))
            {
                int separator = line.IndexOf('=');
                if (separator > 0)
                {
                    texts[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).TrimEnd('\r').Replace("\\n", "\n");
                }
            }
        }
        string text;
        return texts.TryGetValue(id, out text) ? text : id;
    }
}
