// The host: plays Unity's part. It builds the scene, runs frames at 60 a second of game time and
// reads typed commands from standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// One frame of game time; every command that advances the game steps by this amount, so wait
    /// turns its seconds into 60 frames each.
    /// </summary>
    const float FrameTime = 1f / 60;

    public static void Main(string[] args)
    {
        // UTF-8 output keeps the scene's Japanese labels intact when look prints them.
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        // Every command searches the objects built here, so the scene must exist before the first
        // line is read.
        Scene.Build();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Splitting into at most two parts keeps everything after the command word whole, so
            // type can set text that contains spaces; Trim turns a blank line into the empty
            // command.
            var words = line.Trim().Split(' ', 2);
            var rest = words.Length > 1 ? words[1] : string.Empty;
            // Only tap, slide and wait advance frames; the other commands change state without
            // running a frame.
            switch (words[0])
            {
                case "tap":
                    Tap(rest);
                    Engine.Frame(FrameTime);
                    break;
                case "type":
                    var field = Controls<InputField>().FirstOrDefault();
                    if (field == null) Console.Error.WriteLine("type: no active input field");
                    else field.text = rest;
                    break;
                case "slide":
                    var parts = rest.Split(' ');
                    // Sliders are matched by the name look prints, with the value after it, e.g.
                    // "slide StoreLV.Storeslider 0.5".
                    var slider = Controls<Slider>().FirstOrDefault(s => Name(s.gameObject) == parts[0]);
                    if (slider == null) Console.Error.WriteLine("slide: no active " + parts[0]);
                    else slider.value = float.Parse(parts[1], CultureInfo.InvariantCulture);
                    // A frame runs even when no slider matched.
                    Engine.Frame(FrameTime);
                    break;
                case "wait":
                    // Seconds are rounded to whole frames: "wait 0.5" runs 30 frames, "wait 0.01"
                    // rounds 0.6 up to 1, and zero or a negative time runs none.
                    var frames = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) * 60);
                    for (int i = 0; i < frames; i++) Engine.Frame(FrameTime);
                    break;
                case "look":
                    Look();
                    break;
                case "pause":
                    Engine.Broadcast("OnApplicationPause", true);
                    break;
                case "resume":
                    Engine.Broadcast("OnApplicationPause", false);
                    break;
                case "network":
                    // Any argument other than "off", including none, makes the network reachable.
                    Application.internetReachability = rest == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                    break;
                case "quit":
                    Quit();
                    // Returning here keeps the Quit after the loop from broadcasting a second
                    // time.
                    return;
                case "":
                    break;
                default:
                    Console.Error.WriteLine("unknown command: " + line);
                    break;
            }
        }
        // End of input also quits, so a script with no final quit still broadcasts
        // OnApplicationQuit.
        Quit();
    }

    static void Quit()
    {
        Engine.Broadcast("OnApplicationQuit");
        // Flushing lets everything written reach a piped reader before the process ends.
        Console.Out.Flush();
    }

    /// <summary>A clone goes by its original's name.</summary>
    static string Name(GameObject go)
    {
        // e.g. "Enemy(Clone)" reads as "Enemy", so copies are tapped and listed under the name
        // they were built with.
        return go.name.Replace("(Clone)", string.Empty);
    }

    static System.Collections.Generic.IEnumerable<T> Controls<T>() where T : Component
    {
        // Components come in walk order, one for each walked object that has the component;
        // objects without it are dropped.
        return Engine.Walk(true).Select(g => g.GetComponent<T>()).Where(c => c != null);
    }

    /// <summary>Taps the N-th active button or toggle of that name; a disabled one does not answer.</summary>
    static void Tap(string rest)
    {
        var parts = rest.Split(' ');
        // The index is 1-based and defaults to 1, so "tap SellBar.Onclick 3" skips two matches;
        // Skip treats a count of zero or less as nothing to skip, so 0 acts like 1.
        int n = parts.Length > 1 ? int.Parse(parts[1]) : 1;
        // Matches come from the same Engine.Walk(true) and the same button-or-toggle test that
        // Look uses, so the N-th match is the N-th "[name]" line with that name in look's output.
        var found = Engine.Walk(true).Where(g => Name(g) == parts[0] && (g.GetComponent<Button>() != null || g.GetComponent<Toggle>() != null)).Skip(n - 1).FirstOrDefault();
        if (found == null)
        {
            Console.Error.WriteLine("tap: no active " + rest);
            return;
        }
        var button = found.GetComponent<Button>();
        // A button takes precedence over a toggle on the same object.
        if (button != null)
        {
            // A disabled button is found but ignored, and no error line is printed.
            if (button.enabled) button.onClick.Invoke();
            return;
        }
        var toggle = found.GetComponent<Toggle>();
        // A grouped toggle that is already on stays on, so tapping the current tab does nothing; a
        // toggle with no group flips both ways.
        if (!toggle.enabled || (toggle.isOn && toggle.group != null)) return;
        toggle.isOn = !toggle.isOn;
    }

    /// <summary>Each active text as name: text and each active button or toggle as [name], in hierarchy order.</summary>
    static void Look()
    {
        foreach (var go in Engine.Walk(true))
        {
            var text = go.GetComponent<Text>();
            // Line breaks become " / " so each text stays on one output line.
            if (text != null) Console.WriteLine(Name(go) + ": " + text.text.Replace("\n", " / "));
            // An object that has both a text and a control prints both lines.
            if (go.GetComponent<Button>() != null || go.GetComponent<Toggle>() != null) Console.WriteLine("[" + Name(go) + "]");
        }
        // A blank line ends each listing so a reader can tell one look from the next.
        Console.WriteLine();
        Console.Out.Flush();
    }
}
