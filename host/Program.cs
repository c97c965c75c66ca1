// The host: plays the Unity player's part on the engine stand-in. It loads the first scene, runs frames at 60 a second,
// feeds input from a script, and prints scene loads, the game's log, opened URLs and, on `show`, the GUI of a frame.
//
//   dotnet run --project host -- [--scene NAME] [--frames N] [--input FILE] [--seed N]
//
// Script lines (# starts a comment):
//   <frame> press|hold|release <button or key>    press: down on that frame, up on the next
//   <frame> axis <name> <value>
//   <frame> click <x> <y>                          GUI coordinates, origin top left
//   <frame> show
//   <frame> quit
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static int Main(string[] a_Args)
    {
        string scene = "Title", inputFile = null;
        int frames = -1;
        for (int i = 0; i + 1 < a_Args.Length; i += 2)
        {
            switch (a_Args[i])
            {
                case "--scene": scene = a_Args[i + 1]; break;
                case "--frames": frames = int.Parse(a_Args[i + 1]); break;
                case "--input": inputFile = Path.GetFullPath(a_Args[i + 1]); break;
                case "--seed": UnityEngine.Random.seed = int.Parse(a_Args[i + 1]); break;
                default: Console.Error.WriteLine("Unknown option " + a_Args[i]); return 2;
            }
        }

        List<string[]> script = new List<string[]>();
        if (inputFile != null)
            foreach (string raw in File.ReadAllLines(inputFile))
            {
                string line = raw.Split('#')[0].Trim();
                if (line.Length > 0) script.Add(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
            }
        if (frames < 0) frames = script.Count > 0 ? script.Max(s => int.Parse(s[0])) + 1 : 600;

        // The build output holds Sysdt/, CharData/ and Resources/, as beside a Unity build.
        Directory.SetCurrentDirectory(AppContext.BaseDirectory);
        Engine.SceneLoaded += name => Console.WriteLine("[frame " + Time.frameCount + "] Scene loaded: " + name);
        Application.URLOpened += url => Console.WriteLine("[frame " + Time.frameCount + "] URL opened: " + url);
        Scenes.GameScenes.RegisterAll();
        Engine.LoadScene(scene);

        List<string> pressed = new List<string>();
        for (int frame = 1; frame <= frames; frame++)
        {
            foreach (string name in pressed) SetButton(name, false);
            pressed.Clear();
            bool show = false, quit = false;
            foreach (string[] cmd in script.Where(s => int.Parse(s[0]) == frame))
            {
                string verb = cmd[1];
                string rest = string.Join(" ", cmd.Skip(2));
                switch (verb)
                {
                    case "press": SetButton(rest, true); pressed.Add(rest); break;
                    case "hold": SetButton(rest, true); break;
                    case "release": SetButton(rest, false); break;
                    case "axis":
                        Input.SetAxis(string.Join(" ", cmd.Skip(2).Take(cmd.Length - 3)), float.Parse(cmd[cmd.Length - 1], CultureInfo.InvariantCulture));
                        break;
                    case "click": GUI.Click(float.Parse(cmd[2], CultureInfo.InvariantCulture), float.Parse(cmd[3], CultureInfo.InvariantCulture)); break;
                    case "show": show = true; break;
                    case "quit": quit = true; break;
                    default: Console.Error.WriteLine("Unknown script verb: " + verb); return 2;
                }
            }
            Engine.Step();
            if (show)
            {
                Console.WriteLine("--- frame " + frame + " (" + Engine.LoadedScene + ") GUI ---");
                foreach (GUI.Call c in GUI.Drawn)
                {
                    string what = c.text != null ? "\"" + c.text.Replace("\n", "\\n") + "\"" : (c.texture != null ? "[" + c.texture.name + "]" : "");
                    Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  {0} ({1:0},{2:0} {3:0}x{4:0}) {5}", c.kind, c.rect.x, c.rect.y, c.rect.width, c.rect.height, what));
                }
            }
            if (quit) break;
        }
        return 0;
    }

    static void SetButton(string a_Name, bool a_bHeld)
    {
        KeyCode key;
        if (Enum.TryParse(a_Name, out key)) Input.SetKey(key, a_bHeld);
        else Input.SetButton(a_Name, a_bHeld);
    }
}
