// The start: sets the screen and the saved preferences, loads the boot scene, then plays the
// commands read from standard input (see Host.Execute).
using System;
using System.IO;

string size = "800x480";
string prefs = "PlayerPrefs.txt";
for (int i = 0; i < args.Length; i++)
{
    if (args[i] == "--prefs" && i + 1 < args.Length)
    {
        prefs = args[++i];
    }
    else
    {
        size = args[i];
    }
}

string[] sides = size.Split('x');
Host host = new Host(int.Parse(sides[0]), int.Parse(sides[1]), Path.GetFullPath(prefs));
string line;
while ((line = Console.ReadLine()) != null)
{
    host.Execute(line);
    Console.Out.Flush();
}
