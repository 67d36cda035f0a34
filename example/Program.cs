// The start: plays the engine's part and no more. It registers the two scenes, starts the ranking
// server stand-in, loads Menu, then runs one typed command a line and a frame after each, until the
// input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        // Invariant culture makes float.Parse read "1.5" and the "0.##" formats print a dot,
        // whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        int prefs = Array.IndexOf(args, "--prefs");
        // The argument after "--prefs" names the prefs file; without that flag, "player.prefs" is
        // used.
        PlayerPrefs.Load(prefs >= 0 ? args[prefs + 1] : "player.prefs");
        // A fixed seed makes the same command script draw the same random numbers on each run.
        UnityEngine.Random.seed = 1;
        // This must be set before Menu is built, because Scenes.Menu copies it into the Ranking
        // component.
        Scenes.RankingUrl = new RankingServer().Url;
        Console.WriteLine("ranking server " + Scenes.RankingUrl);
        Engine.AddScene("Menu", Scenes.Menu);
        Engine.AddScene("GamePlay", Scenes.GamePlay);
        // "Menu" must match the name registered just above.
        Application.LoadLevel("Menu");
        // One frame with no input lets the scene's objects start before the first command runs.
        Engine.Frame(null);

        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // A blank line gives an empty command, which still costs one frame through the ""
            // case.
            string command = words.Length == 0 ? string.Empty : words[0];
            Engine.Frame(() => Run(command, words, line));
            // Because && short-circuits, words[1] is parsed only for "wait". The command's own
            // frame counts as the first, so "wait 0.5" runs 30 frames in all at 60 per second.
            for (int frame = 1; command == "wait" && frame < float.Parse(words[1]) * 60; frame++)
            {
                Engine.Frame(null);
            }
            if (command == "swipe")
            {
                // A swipe spans two frames: the movement in one frame, its end in the next.
                Engine.Frame(() => Gesture.SwipeEnd(null));
            }
        }
        PlayerPrefs.Save();
    }

    /// <summary>Runs within a frame, after Start and before the physics, as the plug-ins' input does.</summary>
    private static void Run(string command, string[] words, string line)
    {
        // A bad command, such as a missing control, a bad number or too few words, prints a
        // message and the loop goes on.
        try
        {
            Input(command, words, line);
        }
        catch (Exception e)
        {
            Console.WriteLine("cannot " + line + ": " + e.Message);
        }
    }

    private static void Input(string command, string[] words, string line)
    {
        switch (command)
        {
            case "press":
                Control<UIButton>(words[1]).Press();
                break;
            case "item":
                // An out-of-range index throws and is reported by Run.
                Control<UIScrollList>(words[1]).GetItem(int.Parse(words[2])).Press();
                break;
            case "type":
                // The text is everything after the control name, trimmed, so inner spaces stay.
                // For "type tf_Name  Jo Bo", IndexOf gives 5, plus 7 gives 12, and the result is
                // "Jo Bo".
                Control<UITextField>(words[1]).Text = line.Substring(line.IndexOf(words[1]) + words[1].Length).Trim();
                break;
            case "tap":
                Gesture.TouchDown(new Vector2(float.Parse(words[1]), float.Parse(words[2])));
                break;
            case "swipe":
                Gesture.Swiping(new SwipeInfo(new Vector2(float.Parse(words[1]), float.Parse(words[2])), new Vector2(float.Parse(words[3]), float.Parse(words[4]))));
                break;
            case "key":
                // Names are case-insensitive, so "key escape" parses to KeyCode.Escape.
                Engine.ReleaseKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                break;
            case "pause":
            case "resume":
                Engine.Pause(words[0] == "pause");
                break;
            // Wait does nothing in its own frame; Main adds the extra frames.
            case "wait":
                break;
            case "show":
                Show();
                break;
            case "":
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>The component on the active object of that name.</summary>
    private static T Control<T>(string name) where T : Component
    {
        GameObject control = GameObject.Find(name);
        // A missing object and an object without a T component both give the same error.
        if (control == null || control.GetComponent<T>() == null)
        {
            throw new ArgumentException("no active " + name);
        }
        return control.GetComponent<T>();
    }

    private static string Name(Component c)
    {
        // The parent's name tells apart same-named children, for example "btn_Play/lbl" and
        // "btn_Credits/lbl".
        return (c.transform.parent == null ? string.Empty : c.transform.parent.gameObject.name + "/") + c.gameObject.name;
    }

    private static void Show()
    {
        Console.WriteLine("scene " + Application.loadedLevelName);
        foreach (UIPanelManager manager in UnityEngine.Object.FindObjectsOfType<UIPanelManager>())
        {
            Console.WriteLine("panel " + manager.gameObject.name + ": " + manager.CurrentPanel.name);
        }
        foreach (SpriteText label in UnityEngine.Object.FindObjectsOfType<SpriteText>())
        {
            Color c = label.Color;
            // Newlines become " | " so each label stays on one line. The colour is printed only
            // when it is not white, for example " [1 0.5 0]".
            Console.WriteLine("label " + Name(label) + ": " + label.Text.Replace("\n", " | ") + (c.Equals(Color.white) ? string.Empty : string.Format(" [{0:0.##} {1:0.##} {2:0.##}]", c.r, c.g, c.b)));
        }
        foreach (UITextField field in UnityEngine.Object.FindObjectsOfType<UITextField>())
        {
            Console.WriteLine("field " + Name(field) + ": " + field.Text);
        }
        foreach (UIStateToggleBtn toggle in UnityEngine.Object.FindObjectsOfType<UIStateToggleBtn>())
        {
            Console.WriteLine("toggle " + Name(toggle) + ": " + toggle.StateName);
        }
        foreach (UIRadioBtn radio in UnityEngine.Object.FindObjectsOfType<UIRadioBtn>())
        {
            Console.WriteLine("radio " + Name(radio) + ": " + (radio.Value ? "on" : "off"));
        }
        foreach (UIProgressBar bar in UnityEngine.Object.FindObjectsOfType<UIProgressBar>())
        {
            Console.WriteLine("bar " + Name(bar) + ": " + bar.Value.ToString("0.##"));
        }
        // Sprites that never played an animation are left out.
        foreach (PackedSprite sprite in UnityEngine.Object.FindObjectsOfType<PackedSprite>().Where(s => s.Animation != null))
        {
            Console.WriteLine("sprite " + Name(sprite) + ": " + sprite.Animation);
        }
        Console.WriteLine("volume " + AudioListener.volume);
        GameObject ball = GameObject.Find("Ball");
        if (ball != null)
        {
            // The ball's world position is mapped to the screen through the camera tagged
            // MainCamera and printed in whole units.
            Vector3 p = Camera.mainCamera.WorldToScreenPoint(ball.transform.position);
            Console.WriteLine(string.Format("ball {0:0} {1:0}", p.x, p.y));
        }
        // A blank line ends each snapshot.
        Console.WriteLine();
    }
}
