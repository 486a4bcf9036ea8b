// Does Unity's part for the game's scripts: loads a scene's behaviours, runs frames in Unity's
// order (Start once, then Update, then OnGUI, then a level load asked for during the frame),
// feeds the mouse and prints what the frame drew.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public class Host
{
    /// <summary>
    /// Fixed step for every Frame. Game time gets this step times Time.timeScale and real time gets
    /// it whole, so at timeScale 0 only realtimeSinceStartup moves.
    /// </summary>
    public const float FrameTime = 1.0f / 30.0f;

    public List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
    /// <summary>
    /// Behaviours whose Start has already run. Load clears it, so the new scene's behaviours start
    /// afresh.
    /// </summary>
    private HashSet<MonoBehaviour> Started = new HashSet<MonoBehaviour>();

    /// <summary>
    /// The order matters: screen size and preferences must be set before the boot scene is built,
    /// and the closing Frame runs the boot behaviours' Start.
    /// </summary>
    public Host(int width, int height, string prefsPath)
    {
        Screen.width = width;
        Screen.height = height;
        PlayerPrefs.Open(prefsPath);
        Load(0);
        Frame();
    }

    public T Find<T>() where T : MonoBehaviour
    {
        // Returns the first behaviour of type T, or null when there is none, because List.Find
        // gives default on no match and casting null succeeds.
        return (T)Behaviours.Find(b => b is T);
    }

    public void Frame()
    {
        Time.deltaTime = FrameTime * Time.timeScale;
        Time.time += Time.deltaTime;
        Time.realtimeSinceStartup += FrameTime;

        // A copy is walked, so a Start that changes Behaviours cannot break the loop. Started.Add
        // is false for a behaviour already started, so Start runs once per behaviour, and a
        // disabled one gets it in the first frame it is enabled.
        foreach (MonoBehaviour behaviour in Behaviours.ToArray())
        {
            if (behaviour.enabled && Started.Add(behaviour))
            {
                Call(behaviour, "Start");
            }
        }

        // Update goes to the behaviours enabled as it begins; one enabled meanwhile waits a frame.
        foreach (MonoBehaviour behaviour in Behaviours.FindAll(b => b.enabled && Started.Contains(b)))
        {
            Call(behaviour, "Update");
        }

        GUI.BeginFrame();
        foreach (MonoBehaviour behaviour in Behaviours.FindAll(b => b.enabled && Started.Contains(b)))
        {
            Call(behaviour, "OnGUI");
        }

        // A release set by Release is seen only by that one frame's Update and OnGUI.
        Input.ButtonReleased = false;

        // A load asked for during the frame waits until every OnGUI has run, so the old scene
        // finishes the frame before it is replaced.
        object level = Application.RequestedLevel;
        if (level != null)
        {
            Application.RequestedLevel = null;
            Load(level);
        }
    }

    private static void Call(MonoBehaviour behaviour, string name)
    {
        // Methods are found by name, public or not. A behaviour without the method is skipped.
        MethodInfo method = behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (method != null)
        {
            method.Invoke(behaviour, null);
        }
    }

    private void Load(object level)
    {
        // Level index 0 is the boot scene and 19 the empty loading scene.
        string name = level is string ? (string)level : (int)level == 0 ? "Boot" : (int)level == 19 ? "Loading" : level.ToString();
        List<MonoBehaviour> scene = Scenes.Build(name);
        // On an unknown name, the current scene, its started set and loadedLevelName stay as they
        // were.
        if (scene == null)
        {
            Console.WriteLine("load: " + name + " (no such scene)");
            return;
        }
        Behaviours = scene;
        Started.Clear();
        Application.loadedLevelName = name;
        Console.WriteLine("load: " + name);
    }

    // y as the draws are printed, from the top.
    public void Hold(float x, float y)
    {
        // Unity's mouse y counts from the bottom: at height 480, a y of 100 becomes 380.
        Input.mousePosition = new Vector3(x, Screen.height - y, 0);
        Input.ButtonHeld = true;
        Frame();
    }

    public void Release()
    {
        Input.ButtonHeld = false;
        // Release keeps the last mouse position, so the release lands where the hold was.
        Input.ButtonReleased = true;
        Frame();
    }

    public void Tap(float x, float y)
    {
        // Takes two frames: one with the button held at (x, y), then one that sees the release
        // there.
        Hold(x, y);
        Release();
    }

    public static string Describe(GUI.Call call)
    {
        Rect r = call.Rect;
        // Values are rounded to whole numbers in the invariant culture, e.g. a rect at 10.4,20.6
        // sized 30x40 prints 10,21,30,40.
        string where = string.Format(CultureInfo.InvariantCulture, "{0:0},{1:0},{2:0},{3:0}", r.x, r.y, r.width, r.height);
        switch (call.What)
        {
            case "label":
                // Newlines are escaped so each draw stays on one output line.
                return "label \"" + call.Text.Replace("\n", "\\n") + "\" " + where;
            case "texture":
                return "texture " + call.Text + " " + where;
            default:
                return "box " + where;
        }
    }

    public void Execute(string line)
    {
        // Blank lines and lines starting with # do nothing.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        // A missing argument (IndexOutOfRangeException) or an unparsable number (FormatException)
        // prints the line as bad and lets the program go on.
        try
        {
            switch (words[0])
            {
                case "frames":
                    // A count of zero or less runs no frame.
                    for (int n = int.Parse(words[1]); n > 0; n--)
                    {
                        Frame();
                    }
                    break;
                case "tap":
                    Tap(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                    break;
                case "hold":
                    Hold(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                    break;
                case "release":
                    Release();
                    break;
                case "show":
                    // Prints the draws that GUI holds from the last frame run.
                    foreach (GUI.Call call in GUI.Calls)
                    {
                        Console.WriteLine(Describe(call));
                    }
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("bad command: " + line);
        }
    }
}
