/*
 * Drives the game from text. Main registers the scenes, boots scene 0 and hands each line of
 * standard input to Step. Step resets the Input state and applies the held keys, axes, mouse and
 * touches the line names. It then invokes the named buttons and sets the named sliders, runs
 * frames at 60 per second and calls Report. Report keeps the last logged pose of each object in
 * reported across lines, so an object is logged again only once it has moved more than 0.05 units.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

// The host's loop: boots scene 0 and runs frames on the input lines of standard input.
public static class Program
{
    /// <summary>
    /// Holds the last logged position and Euler angles per object. Entries are only ever added or
    /// overwritten, never removed.
    /// </summary>
    static Dictionary<GameObject, (Vector3 position, Vector3 euler)> reported = new Dictionary<GameObject, (Vector3, Vector3)>();

    public static void Main()
    {
        Scenes.Register();
        Player.Boot(0);
        string line;
        while ((line = Console.ReadLine()) != null)
            Step(line);
    }

    // One input line: SECONDS TOKEN... holds what the tokens name for round(SECONDS * 60) frames.
    public static void Step(string line)
    {
        string[] tokens = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines whose first token starts with # run no frame and log nothing.
        if (tokens.Length == 0 || tokens[0].StartsWith("#"))
            return;
        // Input is cleared for each line, so a key stays held only for the frames of the line that
        // names it.
        Input.Held.Clear();
        Input.Axes.Clear();
        Input.Fingers.Clear();
        Input.MouseHeld = false;
        var clicks = new List<string>();
        var sliders = new List<string>();
        foreach (string token in tokens[1..])
        {
            string[] pair = token.Split('=', 2);
            // Enum.TryParse also accepts any numeric string, so the int check keeps a bare number
            // such as "5" from becoming a KeyCode.
            if (pair.Length == 1 && Enum.TryParse(token, out KeyCode key) && !int.TryParse(token, out _))
                Input.Held.Add(key);
            else if (pair[0] == "Horizontal" || pair[0] == "Vertical")
                Input.Axes[pair[0]] = Number(pair[1]);
            else if (pair[0] == "mouse")
            {
                Input.MouseHeld = true;
                Input.MousePosition = Point(pair[1]);
            }
            else if (pair[0].StartsWith("touch"))
                Input.Fingers[pair[0] == "touch" ? 0 : int.Parse(pair[0].Substring(5))] = Point(pair[1]);
            else if (pair[0] == "click")
                clicks.Add(pair[1]);
            else if (pair[0] == "slider")
                sliders.Add(pair[1]);
            else
                Player.Log("unknown input " + token);
        }
        // Clicks and slider settings take effect after the line's input is set and before its
        // first frame runs.
        foreach (string name in clicks)
        {
            GameObject go = GameObject.Find(name);
            Button button = go == null ? null : go.GetComponent<Button>();
            if (button == null)
                Player.Log("no button " + name);
            else
                button.onClick.Invoke();
        }
        foreach (string setting in sliders)
        {
            string[] pair = setting.Split(':');
            GameObject go = GameObject.Find(pair[0]);
            Slider slider = go == null ? null : go.GetComponentInChildren<Slider>();
            if (slider != null)
                slider.value = Number(pair[1]);
        }
        // A value of 0.5 seconds gives 30 frames, and 0 or anything under 1/120 second still runs
        // one frame.
        int frames = Math.Max(1, (int)Math.Round(Number(tokens[0]) * 60));
        for (int i = 0; i < frames; i++)
            Player.Frame();
        Report();
    }

    // Logs where each root or body has moved to since it was last reported.
    static void Report()
    {
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            // Only root transforms and transforms whose object has a Rigidbody are reported.
            if (t.parent != null && t.GetComponent<Rigidbody>() == null)
                continue;
            Vector3 position = t.position, euler = t.eulerAngles;
            bool known = reported.TryGetValue(t.gameObject, out var last);
            if (known && Vector3.Distance(position, last.position) <= 0.05f)
                continue;
            string text = "at " + t.name + " " + Format(position);
            // The first report of an object compares against zero, so "rot" appears only if some
            // angle is more than 1 degree from 0.
            if (Turned(euler, known ? last.euler : Vector3.zero))
                text += " rot " + Format(euler);
            reported[t.gameObject] = (position, euler);
            Player.Log(text);
        }
    }

    static bool Turned(Vector3 a, Vector3 b)
    {
        float[] d = { a.x - b.x, a.y - b.y, a.z - b.z };
        foreach (float delta in d)
        {
            // Differences are taken modulo 360 and the shorter way round: a delta of 359 counts as
            // 1 degree and is not a turn, while 358 counts as 2 and is.
            float wrapped = Math.Abs(delta) % 360;
            if (Math.Min(wrapped, 360 - wrapped) > 1)
                return true;
        }
        return false;
    }

    static string Format(Vector3 v)
    {
        return string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", Round(v.x), Round(v.y), Round(v.z));
    }

    /// <summary>
    /// Adding 0f turns a rounded -0 into +0, so a value such as -0.04 prints as "0.0" rather than
    /// "-0.0".
    /// </summary>
    static float Round(float value) { return (float)Math.Round(value, 1) + 0f; }

    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    static Vector3 Point(string text)
    {
        string[] xy = text.Split(',');
        return new Vector3(Number(xy[0]), Number(xy[1]), 0);
    }
}
