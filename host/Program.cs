// The start: plays the part of the engine's player for the game's scripts. It builds the roots of
// the boot scene that the scripts find by absolute path, adds Main to its object as the engine does
// from the scene, and runs frames. Commands come from the script file named on the command line or
// from standard input:
//   frames N | click /path | type /path text | dump [/path] | quit
// The game's log goes to standard output; `dump` prints the active hierarchy with each widget's
// text, sprite and value, the stand-in for a screen.
using System;
using System.IO;
using System.Text;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        PointConfigAtGameServer(Environment.GetEnvironmentVariable("GAME_SERVER"));
        BootScene.Build();
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        string line;
        while (!Player.QuitRequested && (line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            if (!Run(line))
                break;
        }
        return 0;
    }

    /// <summary>The account and download URLs in Config name the live servers; GAME_SERVER (host:port)
    /// points them all at the stand-in server on this machine.</summary>
    public static void PointConfigAtGameServer(string address)
    {
        if (string.IsNullOrEmpty(address))
            return;
        Config.serverListURL = Repoint(Config.serverListURL, address);
        Config.umsURL = Repoint(Config.umsURL, address);
        Config.thirdPlatformURL = Repoint(Config.thirdPlatformURL, address);
        Config.versionURLFormat = Repoint(Config.versionURLFormat, address);
        Config.deviceStatsURL = Repoint(Config.deviceStatsURL, address);
    }

    static string Repoint(string url, string address)
    {
        int start = url.IndexOf("://") + 3;
        int end = url.IndexOf('/', start);
        return url.Substring(0, start) + address + url.Substring(end);
    }

    /// <summary>Runs one command; false ends the run.</summary>
    public static bool Run(string line)
    {
        string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "frames":
                int n = words.Length > 1 ? int.Parse(words[1]) : 1;
                for (int i = 0; i < n && !Player.QuitRequested; i++)
                    Player.Frame();
                return true;
            case "click":
                GameObject target = Need(words, 1);
                if (target != null)
                    UICamera.Click(target);
                return true;
            case "type":
                GameObject field = Need(words, 1);
                UIInput uiInput = field == null ? null : field.GetComponent<UIInput>();
                if (uiInput == null)
                    Console.WriteLine("! no input field at " + (words.Length > 1 ? words[1] : ""));
                else
                    uiInput.value = words.Length > 2 ? words[2] : string.Empty;
                return true;
            case "dump":
                Console.Write(Dump(words.Length > 1 ? words[1] : null));
                return true;
            case "quit":
                return false;
            default:
                Console.WriteLine("! unknown command: " + words[0]);
                return true;
        }
    }

    static GameObject Need(string[] words, int index)
    {
        GameObject go = words.Length > index ? GameObject.Find(words[index]) : null;
        if (go == null)
            Console.WriteLine("! nothing active at " + (words.Length > index ? words[index] : "(no path)"));
        return go;
    }

    /// <summary>The active hierarchy under path (all roots without one), one node a line, with the
    /// state of its widgets.</summary>
    public static string Dump(string path)
    {
        StringBuilder sb = new StringBuilder();
        if (path == null)
        {
            foreach (GameObject root in Player.Roots)
                if (root.activeSelf)
                    DumpNode(root.transform, "/" + root.name, sb);
        }
        else
        {
            GameObject go = GameObject.Find(path);
            if (go == null)
                sb.AppendLine("! nothing active at " + path);
            else
                DumpNode(go.transform, path, sb);
        }
        return sb.ToString();
    }

    static void DumpNode(Transform node, string path, StringBuilder sb)
    {
        sb.Append(path);
        foreach (Component c in node.GetComponents<Component>())
        {
            if (c is UILabel) sb.Append("  text=\"").Append(((UILabel)c).text).Append('"');
            else if (c is UISprite) sb.Append("  sprite=").Append(((UISprite)c).spriteName);
            else if (c is UIInput) sb.Append("  input=\"").Append(((UIInput)c).value).Append('"');
            else if (c is UIProgressBar) sb.Append("  value=").Append(((UIProgressBar)c).value);
        }
        sb.AppendLine();
        foreach (Transform child in node)
            if (child.gameObject.activeSelf)
                DumpNode(child, path + "/" + child.name, sb);
    }
}
