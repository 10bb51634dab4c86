// The start: it plays the engine's part for the game's scripts. It runs the player loop from MainMenu in
// real time and takes typed commands, one a line, until quit or the end of input:
//   wait SECONDS   holds the next command back while the game runs that long
//   tap NAME       taps at the position of the active object of that name
//   press BUTTON   clicks the active button of that name
//   show           lists the active objects with their positions, sprites and texts
// Usage: dotnet run --project example [-- --prefs FILE]   (PlayerPrefs file, by default ./playerprefs.txt)
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        PlayerPrefs.FilePath = args.Length == 2 && args[0] == "--prefs" ? args[1] : "playerprefs.txt";
        Scenes.Register();
        Engine.Launch("MainMenu");
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            for (string line; (line = Console.ReadLine()) != null;) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();
        float until = 0;
        while (Time.time < until || !lines.IsCompleted)
        {
            while (Time.time >= until && lines.TryTake(out var line))
            {
                var words = line.Trim().Split(' ', 2);
                string argument = words.Length > 1 ? words[1].Trim() : "";
                try
                {
                    switch (words[0])
                    {
                        case "quit": return;
                        case "wait": until = Time.time + float.Parse(argument, CultureInfo.InvariantCulture); break;
                        case "tap": Tap(argument); break;
                        case "press": Press(argument); break;
                        case "show": Console.WriteLine(Show()); break;
                        case "": break;
                        default: throw new ArgumentException("unknown command " + words[0]);
                    }
                }
                catch (Exception e) when (e is ArgumentException || e is FormatException)
                {
                    Console.WriteLine("Error: " + e.Message);
                }
            }
            Engine.Frame();
        }
    }

    public static void Tap(string name) => Engine.Tap(Find(name).transform.position);

    public static void Press(string name) =>
        (Find(name).GetComponent<Button>() ?? throw new ArgumentException(name + " is not a button")).onClick();

    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("nothing active is named " + name);

    public static string Show() => string.Join(Environment.NewLine, Engine.Objects.Select(o =>
    {
        var line = $"{o.name} at {o.transform.position}";
        if (o.transform.localScale.x != 1) line += $" scale {o.transform.localScale.x:0.##}";
        var image = o.GetComponent<Image>();
        var sprite = o.GetComponent<SpriteRenderer>()?.sprite ?? image?.sprite;
        if (sprite != null) line += " sprite " + sprite.name;
        if (image != null && !image.enabled) line += " (image hidden)";
        var text = o.GetComponent<Text>()?.text ?? o.GetComponent<TextMeshProUGUI>()?.text;
        return text != null ? $"{line} \"{text}\"" : line;
    }));
}
