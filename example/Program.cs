using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The game's start: registers the build's scenes, loads scene 0, then reads one command a line from
/// standard input, runs frames and prints what a player would see.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        PlayerPrefs.FilePath = "player.prefs";
        if (Array.IndexOf(args, "--mobile") >= 0)
        {
            Scenes.RegisterMobile();
        }
        else
        {
            Scenes.RegisterDesktop();
        }
        SceneManager.LoadScene(0);
        Engine.Step();
        Console.WriteLine(Report.Print());
        string line;
        while (!Application.HasQuit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
            {
                continue;
            }
            if (!Run(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries)))
            {
                Console.WriteLine("? " + line + " (commands: KeyCode name, wait S, axis NAME VALUE, button NAME down|up, mouse down|up X Y, touch began|moved|ended X Y, type TEXT, select NAME, quit)");
                continue;
            }
            Console.WriteLine("> " + line);
            Console.WriteLine(Report.Print());
        }
        if (!Application.HasQuit)
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// Feeds one command's input and runs its frames; false when the command is unknown.
    /// </summary>
    public static bool Run(string[] words)
    {
        switch (words[0])
        {
            case "quit":
                Application.Quit();
                return true;
            case "wait" when words.Length == 2:
                Engine.Run(Number(words[1]));
                return true;
            case "axis" when words.Length == 3:
                Input.SetAxis(words[1], Number(words[2]));
                break;
            case "button" when words.Length == 3:
                Input.SetButton(words[1], words[2] == "down");
                break;
            case "mouse" when words.Length == 4:
                Input.SetMouse(new Vector3(Number(words[2]), Number(words[3]), 0), words[1] == "down");
                break;
            case "touch" when words.Length == 4 && Enum.TryParse(words[1], true, out TouchPhase phase):
                Input.SetTouch(new Vector2(Number(words[2]), Number(words[3])), phase);
                break;
            case "type" when words.Length > 1 && HighlightedField() is InputField field:
                field.text = string.Join(" ", words.Skip(1));
                break;
            case "select" when words.Length > 1 && GameObject.Find(string.Join(" ", words.Skip(1))) is GameObject selected:
                // As the editor does on selecting an object after a change; no frame runs.
                Engine.EditorMessage(selected, "OnValidate");
                Engine.EditorMessage(selected, "OnDrawGizmosSelected");
                Report.Selected = selected;
                return true;
            default:
                if (words.Length != 1 || !Enum.TryParse(words[0], out KeyCode key))
                {
                    return false;
                }
                Input.Press(key);
                break;
        }
        Engine.Step();
        return true;
    }

    // The input field of the highlighted option, or of the option whose inner choice is highlighted.
    private static InputField HighlightedField() => UnityEngine.Object.FindObjectsOfType(typeof(MenuOption)).Cast<MenuOption>()
        .Where(o => o.transform.GetChild(0).gameObject.activeSelf)
        .Select(o => (o.CompareTag(GlobalConstants.TagMenuOption) ? o.transform : o.transform.parent).GetComponentInChildren<InputField>())
        .FirstOrDefault(f => f != null);

    private static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }
}

/// <summary>
/// What a player would see after a command; each part of the game adds its own lines.
/// </summary>
public static partial class Report
{
    // The object the last select command selected, whose box the next report shows.
    public static GameObject Selected;

    public static string Print()
    {
        var sb = new StringBuilder();
        var scene = SceneManager.GetActiveScene();
        sb.AppendLine($"scene: {scene.buildIndex} \"{scene.name}\"  time: {Time.time:0.00}");
        Menu(sb);
        Level(sb);
        EndScreen(sb);
        Multiplayer(sb);
        Mobile(sb);
        if (Selected != null)
        {
            Vector3 c = Gizmos.LastCenter, s = Gizmos.LastSize;
            sb.AppendLine($"selected: {Selected.name}  " + (Selected.GetComponent<DrawMovementPositionBorders>() == null ? "no box drawn"
                : $"box drawn: colour {Gizmos.LastColor}  centre ({c.x:0.###}, {c.y:0.###})  size ({s.x:0.###}, {s.y:0.###})"));
            Selected = null;
        }
        return sb.ToString();
    }

    static partial void Menu(StringBuilder sb);
    static partial void Level(StringBuilder sb);
    static partial void EndScreen(StringBuilder sb);
    static partial void Multiplayer(StringBuilder sb);
    static partial void Mobile(StringBuilder sb);
}
