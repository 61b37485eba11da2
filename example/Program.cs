/*
 * Drives the simulated engine from the console. It registers the scene builders, loads the main
 * menu and runs one frame so the menu's scripts get Start. It then hands each typed line to
 * Host.Do until input ends, the line is quit, or a script sets PlayerLoop.quit. Host.Do splits a
 * line into words and either prints the active objects or turns the words into input (seconds to
 * wait, a button to click, a mouse point or button state), then runs frames so the scripts react.
 */
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

Scenes.Register();
UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
PlayerLoop.Frame();
string line;
while (!PlayerLoop.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    Host.Do(line);
}

/// <summary>
/// Plays the engine's host: takes one typed command, feeds its input and runs the frames.
/// </summary>
public static class Host
{
    public static void Do(string line)
    {
        // An empty or blank line yields no words, so FirstOrDefault gives null and the line falls
        // through to the usage message.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A missing argument, as in a bare wait, throws IndexOutOfRangeException and a non-number
        // throws FormatException; both print cannot read instead of ending the loop.
        try
        {
            switch (words.FirstOrDefault())
            {
                case "show":
                    PlayerLoop.objects.Where(go => go.activeInHierarchy).ToList().ForEach(go => Console.WriteLine(Describe(go)));
                    break;
                case "wait":
                    // Seconds become frames at 0.02 s each, so wait 0.5 runs 25 frames and wait 1
                    // runs 50.
                    Run((int)Math.Round(Number(words[1]) / Time.fixedDeltaTime));
                    break;
                case "click":
                    Click(words[1]);
                    break;
                case "mouse":
                    Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(Number(words[1]), Number(words[2]), 0f));
                    Run(1);
                    break;
                case "down":
                case "up":
                    Input.SetMouseButton(words[0] == "down");
                    Run(1);
                    break;
                default:
                    Console.WriteLine($"unknown command: {line} (show, wait S, click NAME, mouse X Y, down, up, quit)");
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine($"cannot read: {line}");
        }
    }

    /// <summary>
    /// InvariantCulture makes 0.5 parse with a dot whatever the machine's culture is.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static void Run(int frames)
    {
        for (int each = 0; each < frames && !PlayerLoop.quit; each++)
        {
            PlayerLoop.Frame();
        }
    }

    static void Click(string name)
    {
        // FirstOrDefault(found => found) uses the engine objects' bool conversion to skip matching
        // objects that have no Button.
        var button = PlayerLoop.objects.Where(go => go.name == name && go.activeInHierarchy).Select(go => go.GetComponent<Button>()).FirstOrDefault(found => found);
        if (!button)
        {
            Console.WriteLine($"no active button named {name}");
            return;
        }
        button.onClick.Invoke();
        Run(1);
    }

    static string Describe(GameObject go)
    {
        var text = $"{go.name} {go.transform.position}";
        var turn = go.transform.rotation.eulerAngles.z;
        if (turn != 0f)
        {
            // Invariant keeps a dot as the decimal mark, so a 90 degree turn prints as turned
            // 90.00.
            text += FormattableString.Invariant($" turned {turn:0.00}");
        }
        if (go.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI label)
        {
            text += $" \"{label.text}\"";
        }
        if (go.GetComponent<AudioSource>() is AudioSource source && source.isPlaying)
        {
            text += " playing";
        }
        if (go.GetComponent<LineRenderer>() is LineRenderer line)
        {
            text += $" line {line.GetPosition(0)} {line.GetPosition(1)}";
        }
        return text;
    }
}
