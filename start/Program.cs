// The start: does the engine's part. Loads the top menu, then reads commands, one a line, standing
// in for touches, buttons and animation events; runs a frame after each and prints what changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    static readonly Dictionary<GameObject, bool> sShown = new Dictionary<GameObject, bool> ();
    static readonly Dictionary<Text, string> sTexts = new Dictionary<Text, string> ();
    /// <summary>
    /// -1 matches no scene index, so the first report always prints the scene's name.
    /// </summary>
    static int sScene = -1;

    public static void Main()
    {
        Scenes.Register ();
        // Loading runs Awake and OnEnable but not Start, which waits for the first frame, so this
        // report shows the scene as set up.
        Loop.Load (0);
        Report ();
        string line;
        while ((line = Console.ReadLine ()) != null) {
            string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            // A failing command prints its message and reading goes on; the report below still
            // shows any change it made before failing.
            try {
                Run (words);
            } catch (Exception e) {
                Console.WriteLine ("error: " + e.Message);
            }
            Report ();
        }
        Loop.Quit ();
    }

    static void Run(string[] words)
    {
        if (words [0] == "wait") {
            // The seconds become whole 1/60 s frames, so "wait 0.5" runs 30 frames; the invariant
            // culture keeps "0.5" readable in any locale.
            Loop.Run (float.Parse (words [1], CultureInfo.InvariantCulture));
            return;
        }
        GameObject target = Loop.Find (words [1]);
        if (!target)
            throw new ArgumentException ("no object " + words [1]);
        switch (words [0]) {
        case "tap":
        case "swipe":
            // A swipe releases 200 pixels right of the press, past the default 50-pixel swipe
            // distance; Touch runs its own two frames, so no extra frame follows.
            Vector3 point = Camera.main.WorldToScreenPoint (target.transform.position);
            Loop.Touch (point, point + new Vector3 (words [0] == "swipe" ? 200 : 0, 0, 0));
            return;
        case "send":
            // The fourth word, when there is one, is parsed by Value and passed as the message's
            // argument.
            target.SendMessage (words [2], words.Length > 3 ? Value (words [3]) : null);
            break;
        case "show":
        case "hide":
            target.SetActive (words [0] == "show");
            break;
        default:
            throw new ArgumentException ("unknown command " + words [0]);
        }
        Loop.Frame ();
    }

    static object Value(string word)
    {
        // The order decides the type: "3" is an int, "true" a bool, "3.5" a float; any other word
        // throws, and Main prints the error.
        if (int.TryParse (word, out int i))
            return i;
        if (bool.TryParse (word, out bool b))
            return b;
        return float.Parse (word, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Prints each object shown or hidden and each text changed since the last report; a new scene
    /// prints its name and its texts.
    /// </summary>
    static void Report()
    {
        if (sScene != Application.loadedLevel) {
            sScene = Application.loadedLevel;
            Console.WriteLine ("== " + Loop.Scenes [sScene].name);
        }
        // The list is copied first and destroyed objects are skipped.
        foreach (var go in Loop.Objects.Where (g => g).ToList ()) {
            if (sShown.TryGetValue (go, out bool shown) && shown != go.activeSelf)
                Console.WriteLine (go.name + (go.activeSelf ? " shown" : " hidden"));
            sShown [go] = go.activeSelf;
            Text text = go.GetComponent<Text> ();
            // A text not seen before counts as empty, so a new empty text prints nothing.
            if (text && text.text != (sTexts.TryGetValue (text, out string old) ? old : ""))
                Console.WriteLine (go.name + ": " + text.text);
            if (text)
                sTexts [text] = text.text;
        }
    }
}
