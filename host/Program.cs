using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part for the game. It loads the scene named on the command line,
/// reads one command a line from standard input, runs the frames that follow it and prints the
/// screen. Commands:
///   touch R C | drag R C | release | tap R C | chain R C R C ...   the finger on board cells
///   press NAME                       a click on the button of that name
///   type NAME TEXT | toggle NAME | slide NAME VALUE   edit an input field (or text), toggle, slider
///   wait SECONDS | scene NAME | show | quit
/// </summary>
public class Host
{
    public static void Main(string[] args)
    {
        if (args.Contains("--log")) Debug.logWriter = Console.Error;
        var host = new Host(args.FirstOrDefault(a => !a.StartsWith("--")) ?? "Game");
        Console.WriteLine(host.Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            if (line.Trim() == "quit") break;
            try { Console.WriteLine(host.Execute(line)); }
            catch (ArgumentException e) { Console.WriteLine(e.Message); }
        }
        host.Quit();
    }

    public Host(string scene)
    {
        Engine.Reset();
        Scenes.Install();
        SceneManager.LoadScene(scene);
        Engine.Run(1f);
    }

    /// <summary>
    /// Runs one command and the frames after it; returns what the screen shows then.
    /// </summary>
    public string Execute(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "touch": Pointer(words, true); Engine.Run(0.1f); break;
            case "drag": Pointer(words, true); Engine.Run(0.1f); break;
            case "release": Input.SetPointer(Input.mousePosition, false); Engine.Run(3f); break;
            case "tap": Pointer(words, true); Engine.Run(0.1f); Execute("release"); break;
            case "chain":
                for (int i = 1; i + 1 < words.Length; i += 2) Execute("drag " + words[i] + " " + words[i + 1]);
                Execute("release");
                break;
            case "press": Press(words[1]); Engine.Run(1f); break;
            case "type": Type(Find(words[1]), string.Join(" ", words.Skip(2))); Engine.Run(0.1f); break;
            case "toggle": var toggle = Find(words[1]).GetComponent<Toggle>(); toggle.isOn = !toggle.isOn; Engine.Run(0.1f); break;
            case "slide": Find(words[1]).GetComponent<Slider>().value = float.Parse(words[2], CultureInfo.InvariantCulture); Engine.Run(0.1f); break;
            case "wait": Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
            case "scene": SceneManager.LoadScene(words[1]); Engine.Run(1f); break;
            case "show": break;
            default: return "unknown command: " + words[0];
        }
        return Screen();
    }

    public void Quit()
    {
        Engine.Quit();
    }

    private static void Type(GameObject go, string value)
    {
        var field = go.GetComponent<InputField>();
        if (field != null) field.text = value;
        else go.GetComponent<Text>().text = value;
    }

    private static GameObject Find(string name)
    {
        return GameObject.Find(name) ?? throw new ArgumentException("nothing active is named " + name);
    }

    private static void Pointer(string[] words, bool pressed)
    {
        var matrix = Singleton<LevelManager>.Instance.ObjectsManager.levelMatrix;
        Vector3 cell = matrix[int.Parse(words[1])][int.Parse(words[2])].transform.position;
        Input.SetPointer(Camera.main.WorldToScreenPoint(cell), pressed);
    }

    /// <summary>
    /// A click: pointer down and click on the button, when it is active and enabled.
    /// </summary>
    private static void Press(string name)
    {
        var button = Find(name).GetComponent<Button>();
        if (button == null || !button.isActiveAndEnabled) return;
        var data = new PointerEventData(EventSystem.current);
        button.OnPointerDown(data);
        button.OnPointerClick(data);
    }

    #region Screen

    public string Screen()
    {
        var text = new StringBuilder();
        text.AppendLine("== " + SceneManager.GetActiveScene().name + " ==");
        var level = UnityEngine.Object.FindObjectOfType<ObjectManager>();
        if (level != null && level.levelMatrix != null) Board(level, text);
        var enemy = UnityEngine.Object.FindObjectsOfType<EnemyScript>().FirstOrDefault();
        if (enemy != null) text.AppendLine("enemy: " + enemy.name + ", damage stages shown " + enemy.intermediaryStates.Count(s => s.activeSelf));
        var intro = UnityEngine.Object.FindObjectOfType<Intro>();
        if (intro != null) text.AppendLine("intro: " + (intro.anim.currentState ?? "done"));
        var interfaces = UnityEngine.Object.FindObjectsOfType<GenericInterfaceController>();
        text.AppendLine("interfaces: " + string.Join(", ", interfaces.Where(i => !(i is GenericPopup)).Select(i => i.name)));
        text.AppendLine("popups: " + string.Join(", ", interfaces.OfType<GenericPopup>().Select(i => i.name)));
        foreach (var t in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled && t.text != ""))
            text.AppendLine("  " + t.transform.parent?.name + "/" + t.name + ": " + t.text.Replace("\n", " / "));
        foreach (var f in UnityEngine.Object.FindObjectsOfType<InputField>()) text.AppendLine("  " + f.name + ": [" + f.text + "]");
        foreach (var t in UnityEngine.Object.FindObjectsOfType<Toggle>()) text.AppendLine("  " + t.name + ": " + (t.isOn ? "[x]" : "[ ]"));
        foreach (var s in UnityEngine.Object.FindObjectsOfType<Slider>()) text.AppendLine("  " + s.name + ": " + s.value.ToString(CultureInfo.InvariantCulture));
        foreach (var m in UnityEngine.Object.FindObjectsOfType<TextMesh>().Where(m => m.text != "")) text.AppendLine("  " + m.transform.parent?.name + "/" + m.name + ": " + m.text);
        foreach (string label in GUI.labels) text.AppendLine("  label: " + label);
        var sounds = UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name);
        text.AppendLine("sounds: " + string.Join(", ", sounds));
        return text.ToString().TrimEnd();
    }

    private static readonly Dictionary<int, string> codes = new Dictionary<int, string>
    {
        { 0, "R" }, { 1, "Y" }, { 2, "B" }, { 3, "P" }, { 4, "G" }, { 35, "L" }, { 36, "L" }, { 37, "L" },
        { 38, "X" }, { 39, "X" }, { 40, "X" }, { 80, "$" }, { 81, "@" }, { 100, "#" }, { 101, "#" }, { 120, "H" }
    };

    /// <summary>
    /// One cell each: the object (R Y B P G gems, * after a bomb's colour, X box, L log and their
    /// hits left, $ chest, # unmovable, H honey, . empty), + when in the chain being drawn, and
    /// s1/s2 for sand, ! for a bonus zone. Walls follow as row,column:life.
    /// </summary>
    private static void Board(ObjectManager level, StringBuilder text)
    {
        var status = Singleton<GameManager>.Instance.GameStatus;
        var under = new Dictionary<Vector3, string>();
        foreach (Transform child in level.transform)
        {
            if (child.name.StartsWith("Sand")) under[child.localPosition] = "s" + (child.name[4] - '0' + 1);
            if (child.name == "BonusZone0") under[child.localPosition] = "!";
        }
        var matrix = level.levelMatrix;
        for (int row = 0; row < matrix.Length; row++)
        {
            var cells = new StringBuilder("  ");
            for (int column = 0; column < matrix[row].Length; column++)
            {
                var obj = matrix[row][column].GetComponent<LevelObject>();
                string code = !obj.gameObject.activeSelf ? "." : obj.type >= 10 && obj.type <= 14 ? codes[obj.type - 10] + "*"
                    : codes.TryGetValue(obj.type, out var c) ? c + (obj.type >= 21 && obj.type < 80 ? obj.life.ToString() : "") : "?";
                if (obj.GetComponent<BoxCollider>().size == status.minColliderSize) code += "+";
                under.TryGetValue(level.CellPosition(row, column), out var below);
                cells.Append((code + (below ?? "")).PadRight(6));
            }
            text.AppendLine(cells.ToString().TrimEnd());
        }
        var walls = new List<string>();
        for (int row = 0; row < matrix.Length; row++)
            for (int column = 0; column < matrix.Length; column++)
            {
                if (status.HorizontalLevelWalls[row][column] > 0) walls.Add("below " + row + "," + column + ":" + status.HorizontalLevelWalls[row][column]);
                if (status.VerticalLevelWalls[row][column] > 0) walls.Add("right of " + row + "," + column + ":" + status.VerticalLevelWalls[row][column]);
            }
        text.AppendLine("walls: " + string.Join("  ", walls));
    }

    #endregion
}
