// The start: plays the part of the engine's player for the game's scripts. It builds the roots of
// the boot scene that the scripts find by absolute path, adds Main to its object as the engine does
// from the scene, and runs frames at the engine's pace on the wall clock (1 / targetFrameRate each,
// as a device does, so that the game's clock and the servers' agree). Commands come from the
// script file named on the command line or from standard input:
//   frames N | click /path | tap /path | drag /from /to | type /path text | dump [/path] | quit
// click, tap and dump take the rest of the line as the path, so a path may hold spaces; in drag
// and type, an argument with spaces is written in double quotes. tap and drag are screen touches
// where the main camera sees the object (a tap's place and drag's end may also be a world point
// "x,y,z": the ground where soldiers are put down), read by the game's gesture reader; two taps
// in a row make a double tap.
// The game's log goes to standard output; `dump` prints the active hierarchy with each widget's
// text, sprite and value, the stand-in for a screen.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        PointConfigAtGameServer(Environment.GetEnvironmentVariable("GAME_SERVER"));
        Paced = true;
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

    /// <summary>Whether frames keep to the wall clock (the host's run) or run back to back (tests).</summary>
    public static bool Paced;
    static readonly Stopwatch clock = Stopwatch.StartNew();
    static double nextFrameAt;

    /// <summary>One frame, at the engine's pace when Paced: it starts no earlier than one frame
    /// time after the last (a slow frame is not made up for, as a device drops it).</summary>
    public static void Frame()
    {
        if (Paced)
        {
            double now = clock.Elapsed.TotalSeconds;
            if (nextFrameAt > now)
                System.Threading.Thread.Sleep(TimeSpan.FromSeconds(nextFrameAt - now));
            nextFrameAt = Math.Max(nextFrameAt, now) + 1.0 / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
        }
        Player.Frame();
    }

    /// <summary>Runs one command; false ends the run.</summary>
    public static bool Run(string line)
    {
        line = line.Trim();
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
        List<string> args = Words(rest);
        switch (command)
        {
            case "frames":
                int n = args.Count > 0 ? int.Parse(args[0]) : 1;
                for (int i = 0; i < n && !Player.QuitRequested; i++)
                    Frame();
                return true;
            case "click":
                GameObject target = Need(Unquote(rest));
                if (target != null)
                    UICamera.Click(target);
                return true;
            case "tap":
                // an object's path, or a world point x,y,z (the ground where soldiers are put down)
                Vector3? ground = rest.StartsWith("/") ? null : WorldPoint(rest);
                GameObject tapped = ground == null ? Need(Unquote(rest)) : null;
                if (ground != null)
                    Tap(ScreenPoint(ground.Value));
                else if (tapped != null)
                    Tap(ScreenPoint(tapped.transform.position));
                return true;
            case "drag":
                GameObject from = args.Count > 0 ? Need(args[0]) : Need(null);
                Vector3? to = args.Count > 1 ? WorldPoint(args[1]) : null;
                if (from != null && to == null)
                    Console.WriteLine("! no object or point at " + (args.Count > 1 ? args[1] : "(no end)"));
                else if (from != null)
                    Drag(ScreenPoint(from.transform.position), ScreenPoint(to.Value));
                return true;
            case "type":
                GameObject field = args.Count > 0 ? Need(args[0]) : Need(null);
                UIInput uiInput = field == null ? null : field.GetComponent<UIInput>();
                UIPopupList popup = field == null ? null : field.GetComponent<UIPopupList>();
                string typed = args.Count > 1 ? string.Join(" ", args.GetRange(1, args.Count - 1)) : string.Empty;
                if (field != null && uiInput == null && popup == null)
                    Console.WriteLine("! no input field at " + args[0]);
                else if (uiInput != null)
                    uiInput.value = typed;
                else if (popup != null && !popup.items.Contains(typed))
                    Console.WriteLine("! no item " + typed + " in the list at " + args[0]);
                else if (popup != null)
                    popup.value = typed; // a popup list's item chosen by its text
                return true;
            case "dump":
                Console.Write(Dump(rest.Length > 0 ? Unquote(rest) : null));
                return true;
            case "quit":
                return false;
            default:
                Console.WriteLine("! unknown command: " + command);
                return true;
        }
    }

    /// <summary>The words of a line; a word in double quotes may hold spaces.</summary>
    static List<string> Words(string text)
    {
        List<string> words = new List<string>();
        int i = 0;
        while (i < text.Length)
        {
            if (text[i] == ' ')
            {
                i++;
                continue;
            }
            int end;
            if (text[i] == '"')
            {
                end = text.IndexOf('"', i + 1);
                if (end < 0)
                    end = text.Length;
                words.Add(text.Substring(i + 1, end - i - 1));
                i = end + 1;
                continue;
            }
            end = text.IndexOf(' ', i);
            if (end < 0)
                end = text.Length;
            words.Add(text.Substring(i, end - i));
            i = end;
        }
        return words;
    }

    static string Unquote(string text)
    {
        return text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"' ? text.Substring(1, text.Length - 2) : text;
    }

    static GameObject Need(string path)
    {
        GameObject go = string.IsNullOrEmpty(path) ? null : GameObject.Find(path);
        if (go == null)
            Console.WriteLine("! nothing active at " + (string.IsNullOrEmpty(path) ? "(no path)" : path));
        return go;
    }

    /// <summary>The object at a path, or a world point written "x,y,z".</summary>
    static Vector3? WorldPoint(string text)
    {
        string[] p = text.Split(',');
        float x, y, z;
        if (p.Length == 3 && float.TryParse(p[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out x)
            && float.TryParse(p[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out y)
            && float.TryParse(p[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out z))
            return new Vector3(x, y, z);
        GameObject go = GameObject.Find(text);
        return go == null ? (Vector3?)null : go.transform.position;
    }

    /// <summary>Where the main camera sees a world point on the screen.</summary>
    public static Vector2 ScreenPoint(Vector3 world)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(world);
        return new Vector2(p.x, p.y);
    }

    /// <summary>A finger down at a screen point for one frame and up the next, as the gesture
    /// reader sees a tap.</summary>
    public static void Tap(Vector2 point)
    {
        Input.SetTouches(new Touch(0, point, TouchPhase.Began));
        Frame();
        Input.SetTouches(new Touch(0, point, TouchPhase.Ended));
        Frame();
        Input.SetTouches();
    }

    /// <summary>A finger down at one screen point, moved to another over a few frames, and lifted
    /// there.</summary>
    public static void Drag(Vector2 from, Vector2 to)
    {
        const int steps = 10;
        Input.SetTouches(new Touch(0, from, TouchPhase.Began));
        Frame();
        Vector2 last = from;
        for (int i = 1; i <= steps; i++)
        {
            Vector2 p = Vector2.Lerp(from, to, (float)i / steps);
            Input.SetTouches(new Touch(0, p, TouchPhase.Moved) { deltaPosition = p - last });
            last = p;
            Frame();
        }
        Input.SetTouches(new Touch(0, to, TouchPhase.Ended));
        Frame();
        Input.SetTouches();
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
            else if (c is UIPopupList) sb.Append("  chosen=\"").Append(((UIPopupList)c).value).Append('"');
            else if (c is UIProgressBar) sb.Append("  value=").Append(((UIProgressBar)c).value);
        }
        sb.AppendLine();
        foreach (Transform child in node)
            if (child.gameObject.activeSelf)
                DumpNode(child, path + "/" + child.name, sb);
    }
}
