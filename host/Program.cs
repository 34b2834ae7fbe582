using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays Unity's part for the game's scripts: registers the scenes and prefabs, loads scene 0 and
/// runs frames of 1/60 s as the commands on standard input say, one a line.
/// </summary>
public static class Program
{
    public static int Main()
    {
        Scenes.Register();
        Engine.LoadScene("Intro");
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            Execute(line);
        return 0;
    }

    /// <summary>wait SECONDS, click NAME [N], type N TEXT, touch DX DY SECONDS, key Escape, tap OBJECT, load SCENE, screen, quit.</summary>
    public static void Execute(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 2);
        string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
        switch (words[0])
        {
            case "":
                return;
            case "wait":
                Engine.Run(Number(rest));
                return;
            case "click":
                // click NAME N takes the N-th control of that name, unless a control is named the whole of it.
                int cut = rest.LastIndexOf(' '), nth;
                if (cut > 0 && int.TryParse(rest.Substring(cut + 1), out nth) && !Engine.Drawn.Any(c => c.Matches(rest)))
                    Engine.Click(rest.Substring(0, cut).TrimEnd(), nth - 1);
                else
                    Engine.Click(rest);
                break;
            case "type":
                string[] typed = rest.Split(new[] { ' ' }, 2);
                Engine.Type(int.Parse(typed[0]), typed.Length > 1 ? typed[1] : string.Empty);
                break;
            case "touch":
                float[] t = rest.Split(' ').Select(Number).ToArray();
                Engine.Touch(t[0], t[1], t[2]);
                while (Engine.TouchPending)
                    Engine.Step();
                break;
            case "key":
                Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), rest));
                break;
            case "tap":
                GameObject target = GameObject.Find(rest);
                if (target == null)
                {
                    Console.WriteLine("no object " + rest);
                    return;
                }
                Engine.Tap(target);
                break;
            case "load":
                Engine.LoadScene(rest);
                break;
            case "screen":
                foreach (string s in Engine.Describe())
                    Console.WriteLine(s);
                return;
            case "quit":
                Engine.QuitRequested = true;
                return;
            default:
                Console.WriteLine("unknown command: " + line);
                return;
        }
        // One frame takes the input, the next shows what came of it.
        Engine.Step();
        Engine.Step();
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
}
