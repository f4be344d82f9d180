/*
 * Turns one text command into an action on the scene. Run splits the line on spaces and picks a
 * command by its first word together with its word count, so a known word with the wrong number of
 * arguments is reported as unknown. Click and Contact look up their objects through Find and, once
 * those are found, run one World.Frame so that scripts react before the next command. load also
 * runs a frame, since the stubbed LoadLevel only marks the level to be loaded at the end of the
 * frame.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

/// <summary>
/// The example's commands: a button press, a trigger contact, waiting, loading a scene and the
/// screen as text.
/// </summary>
public static class Commands
{
    /// <summary>The example runs about thirty frames a second.</summary>
    const int FrameMilliseconds = 33;

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines do nothing, and so do lines whose first word starts with #.
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        // The key joins the word and the count: "click Play OnClick" gives "click/3", and "click
        // Level1 Pick 2" gives "click/4".
        switch (words[0] + "/" + words.Length)
        {
            case "click/3":
            case "click/4":
                Click(words);
                break;
            case "enter/3":
            case "exit/3":
                Contact(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", words[1], words[2]);
                break;
            case "wait/2":
                // A number that does not parse throws FormatException, which Program's loop
                // prints; the invariant culture makes "0.5" read the same under any locale.
                Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "load/2":
                Application.LoadLevel(words[1]);
                World.Frame();
                break;
            case "show/1":
                Console.Write(Show());
                break;
            default:
                Console.WriteLine("Unknown command: " + line);
                break;
        }
    }

    /// <summary>Runs frames on the real clock, for the game's System.Timers timers run on it.</summary>
    public static void Wait(float seconds)
    {
        // With zero or negative seconds no frame runs; wait 1 runs at most about thirty frames,
        // and fewer when frames take long.
        float end = Time.time + seconds;
        while (Time.time < end && !World.QuitRequested)
        {
            Thread.Sleep(FrameMilliseconds);
            World.Frame();
        }
    }

    /// <summary>Every active object of the scene, indented by its depth, with what it shows.</summary>
    public static string Show()
    {
        return string.Concat(World.Roots.Select(o => Show(o, 0)));
    }

    static void Click(string[] words)
    {
        GameObject target = Find(words[1]);
        if (target != null)
        {
            int number;
            // The argument is tried as an int before a float, so "2" arrives as int 2 and "0.5" as
            // float 0.5.
            if (words.Length == 3)
            {
                target.SendMessage(words[2]);
            }
            else if (int.TryParse(words[3], out number))
            {
                target.SendMessage(words[2], number);
            }
            else
            {
                target.SendMessage(words[2], float.Parse(words[3], CultureInfo.InvariantCulture));
            }
            World.Frame();
        }
    }

    /// <summary>
    /// The physics' trigger contact: each object's scripts get the other's collider, unless a
    /// collider is missing or disabled.
    /// </summary>
    static void Contact(string message, string first, string second)
    {
        GameObject a = Find(first);
        GameObject b = Find(second);
        if (a != null && b != null)
        {
            Collider colliderA = a.GetComponent<Collider>();
            Collider colliderB = b.GetComponent<Collider>();
            // Each side gets the other's collider; nothing is sent when either lacks one, yet the
            // frame still runs.
            if (colliderA != null && colliderB != null && colliderA.enabled && colliderB.enabled)
            {
                a.SendMessage(message, colliderB);
                b.SendMessage(message, colliderA);
            }
            World.Frame();
        }
    }

    static GameObject Find(string name)
    {
        // GameObject.Find skips objects that are not active in the hierarchy, so an object under
        // an inactive parent is reported as missing too.
        GameObject found = GameObject.Find(name);
        if (found == null)
        {
            Console.WriteLine("No active object named " + name);
        }
        return found;
    }

    static string Show(GameObject gameObject, int depth)
    {
        // An inactive object hides its whole subtree, because the recursion stops here.
        if (!gameObject.activeSelf)
        {
            return "";
        }
        UILabel label = gameObject.GetComponent<UILabel>();
        AudioSource audio = gameObject.GetComponent<AudioSource>();
        Collider collider = gameObject.GetComponent<Collider>();
        // For example, an object at depth 2 whose label reads 120 gives four spaces, its name and
        // "120" in quotes.
        string line = new string(' ', depth * 2) + gameObject.name
            + (label != null ? " \"" + label.text + "\"" : "")
            + (audio != null && audio.isPlaying ? " playing" : "")
            + (collider != null && !collider.enabled ? " collider off" : "");
        return line + Environment.NewLine + string.Concat(Enumerable.Range(0, gameObject.transform.childCount).Select(i => Show(gameObject.transform.GetChild(i).gameObject, depth + 1)));
    }
}
