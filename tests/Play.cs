// Test helpers: start the host on a fresh preferences file, read what a frame drew, and aim
// stones at flying fruit the way a player would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    public static readonly string[] FruitNames = { "Lemon", "Mango", "Orange", "Pineapple", "Busket" };

    // Boots the host on a new preferences file holding the given lines ("key\tvalue").
    public static Host Boot(int width = 800, int height = 480, params string[] prefs)
    {
        string path = Path.GetTempFileName();
        File.WriteAllLines(path, prefs);
        AppData.SoundEnabled = true;
        Input.ButtonHeld = false;
        return new Host(width, height, path);
    }

    // Booted, with the main menu's first frame run.
    public static Host MainMenu(params string[] prefs)
    {
        Host host = Boot(800, 480, prefs);
        host.Frame();
        return host;
    }

    public static List<GUI.Call> Draws(string name)
    {
        return GUI.Calls.Where(c => c.Text == name).ToList();
    }

    public static bool Drawn(string name)
    {
        return GUI.Calls.Any(c => c.Text == name);
    }

    public static Vector2 Center(string name)
    {
        return Draws(name)[0].Rect.center;
    }

    public static void Tap(Host host, string name)
    {
        Vector2 c = Center(name);
        host.Tap(c.x, c.y);
    }

    // Runs the host with the console captured and returns what it printed.
    public static string Capture(Action run)
    {
        TextWriter saved = Console.Out;
        StringWriter writer = new StringWriter();
        Console.SetOut(writer);
        try
        {
            run();
        }
        finally
        {
            Console.SetOut(saved);
        }
        return writer.ToString();
    }

    // From the boot through the main menu, the story and the level select into a level.
    public static Host Level(int level, int width = 800, int height = 480, params string[] prefs)
    {
        Host host = Boot(width, height, prefs.Append("NextUnlockedLevelId\t4").ToArray());
        host.Frame();
        Tap(host, "ButtonPlay");
        host.Frame();
        Tap(host, "Story01");
        host.Frame();
        Tap(host, "Level" + (level + 1));
        host.Frame();
        return host;
    }

    public static SceneGamePlay Scene(Host host)
    {
        return host.Find<SceneGamePlay>();
    }

    private static List<Vector2> FruitCenters()
    {
        return GUI.Calls.Where(c => c.What == "texture" && FruitNames.Contains(c.Text)).Select(c => c.Rect.center).ToList();
    }

    // Waits for a fruit in the air and throws a stone where it will be when the stone gets there.
    // Returns false when no fruit came within the given frames.
    public static bool ShootFruit(Host host, int maxFrames = 300)
    {
        SceneGamePlay scene = Scene(host);
        for (int n = 0; n < maxFrames && Scene(host) == scene; n++)
        {
            List<Vector2> before = FruitCenters();
            host.Frame();
            List<Vector2> after = FruitCenters();
            if (before.Count == 0 || after.Count == 0)
            {
                continue;
            }
            Vector2 p = after[0];
            Vector2 q = before.OrderBy(b => (b - p).magnitude).First();
            Vector2 v = p - q;
            if (v.magnitude > 60 || p.y > Screen.height * 0.6f)
            {
                continue;
            }
            Vector2 from = new Vector2(scene.Player.ObjRect.center.x, scene.Player.ObjRect.y);
            float step = scene.RefStone.ThrowSpeed * Host.FrameTime;
            float fall = 350.0f * Host.FrameTime * Host.FrameTime;
            for (int k = 1; k < 60; k++)
            {
                int m = k + 2;
                Vector2 at = p + v * m + new Vector2(0, 0.5f * fall * m * m);
                if ((at - from).magnitude <= step * k)
                {
                    host.Tap(at.x, at.y);
                    return true;
                }
            }
        }
        return false;
    }
}
