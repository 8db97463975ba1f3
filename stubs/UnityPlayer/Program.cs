// Stands in for the Unity player (the engine's host): creates one GameObject with the start component,
// then runs frames on the virtual clock as the commands say, one a line, from --script FILE or stdin:
//   frames N | wait SECONDS | click PATH | press PATH | drag DX DY | drag PATH | release | type PATH TEXT | dump [PATH] | quit
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Program
{
    static int Main(string[] args)
    {
        string start = null, script = null;
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--start") start = args[++i];
            else if (args[i] == "--script") script = args[++i];
        }
        if (start == null)
        {
            Console.Error.WriteLine("usage: UnityPlayer --start TYPE [--script FILE]");
            return 2;
        }
        Assembly game = Assembly.Load("Game");
        Type type = game.GetType(start) ?? game.GetTypes().FirstOrDefault(t => t.Name == start);
        if (type == null || !typeof(MonoBehaviour).IsAssignableFrom(type) || type.IsAbstract)
        {
            Console.Error.WriteLine("no MonoBehaviour named " + start + " in the game");
            return 2;
        }
        new GameObject(type.Name).AddComponent(type);
        TextReader input = script != null ? new StreamReader(script) : Console.In;
        string line;
        while (!EngineLoop.quitRequested && (line = input.ReadLine()) != null)
        {
            string[] w = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            try
            {
                if (!Run(w)) break;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(line + ": " + e.Message);
            }
        }
        return 0;
    }

    static bool Run(string[] w)
    {
        switch (w[0])
        {
            case "frames": Frames(int.Parse(w[1])); return true;
            case "wait": Frames(Math.Max(1, (int)Math.Ceiling(Number(w[1]) / EngineLoop.step - 1e-4))); return true;
            case "click": EngineLoop.click(Find(w[1])); return true;
            case "press": EngineLoop.press(Find(w[1])); return true;
            case "drag":
                if (w.Length == 2) EngineLoop.dragOnto(Find(w[1]));
                else EngineLoop.drag(new Vector2(Number(w[1]), Number(w[2])));
                return true;
            case "release": EngineLoop.release(); return true;
            case "type":
                if (EngineLoop.type == null) throw new InvalidOperationException("no input handler");
                EngineLoop.type(Find(w[1]), w.Length > 2 ? w[2] : "");
                return true;
            case "dump": Console.Write(EngineLoop.Dump(w.Length > 1 ? w[1] : null)); return true;
            case "quit": return false;
            default: throw new ArgumentException("unknown command");
        }
    }

    // Frames on the virtual clock, each given a little real time (as a device's frame takes), so that the
    // socket's replies come in while they run, as the tests run theirs.
    static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            EngineLoop.Frame();
            System.Threading.Thread.Sleep(2);
        }
    }

    static float Number(string text) => float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);

    static GameObject Find(string path) => EngineLoop.Find(path) ?? throw new ArgumentException("no object at " + path);
}
