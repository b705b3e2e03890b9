// The host's screen and input, kept minimal: line commands from standard input.
//   frames N           run N frames
//   click PATH         click the object at PATH (its UIButton/UIEventListener get "OnClick")
//   input PATH TEXT    type TEXT into the UIInput at PATH (a PATH with spaces goes in "quotes")
//   wait PATH          run frames until an object is active at PATH (the stand-in's answers come in real time)
//   wait "PATH" TEXT   run frames until the dump of PATH shows TEXT
//   dump [PATH]        print the active UI objects with their label texts, sprite and texture names
//   quit
// Arguments: [--server URL] [--data DIR] [--update DIR] [--plain] [--log] (--update: the folder the
// in-process update server serves; --plain: the plain build, LhslGameUpdate in place of the sub-package build's GameSubPackManager; --log turns on the game's own log lines, Global.LOG)
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string serverUrl = null;
        string dataRoot = null;
        string updateFolder = null;
        bool subPackBuild = true;
        for (int i = 0; i < args.Length; ++i)
        {
            if (args[i] == "--server" && i + 1 < args.Length)
            {
                serverUrl = args[++i];
            }
            else if (args[i] == "--data" && i + 1 < args.Length)
            {
                dataRoot = args[++i];
            }
            else if (args[i] == "--update" && i + 1 < args.Length)
            {
                updateFolder = args[++i];
            }
            else if (args[i] == "--plain")
            {
                subPackBuild = false;
            }
            else if (args[i] == "--log")
            {
                Global.LOG = true;
            }
        }
        Boot.Start(serverUrl, dataRoot, updateFolder, subPackBuild);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string result = Run(line.Trim());
            if (result != null)
            {
                Console.WriteLine(result);
            }
        }
        Boot.Stop();
        return 0;
    }

    /// <summary>Runs one command line; returns what it prints (null for nothing).</summary>
    public static string Run(string line)
    {
        if (line.Length == 0)
        {
            return null;
        }
        string[] parts = line.Split(new[] { ' ' }, 3);
        switch (parts[0])
        {
            case "frames":
                Engine.RunFrames(int.Parse(parts[1]));
                return null;
            case "click":
                return Click(Rest(line, 1));
            case "input":
                string rest = Rest(line, 1);
                int split = rest.StartsWith("\"") ? rest.IndexOf('"', 1) + 1 : rest.IndexOf(' ');
                return split <= 0 ? Input(rest.Trim('"'), string.Empty)
                    : Input(rest.Substring(0, split).Trim('"'), rest.Substring(split).Trim());
            case "wait":
                string waitRest = Rest(line, 1);
                int quote = waitRest.StartsWith("\"") ? waitRest.IndexOf('"', 1) + 1 : 0;
                return quote <= 0 ? Wait(waitRest, null)
                    : Wait(waitRest.Substring(0, quote).Trim('"'), waitRest.Substring(quote).Trim());
            case "dump":
                return Dump(parts.Length > 1 ? Rest(line, 1) : null);
            case "quit":
                Application.Quit();
                return null;
            default:
                return "unknown command: " + parts[0];
        }
    }

    private static string Rest(string line, int skip)
    {
        string[] parts = line.Split(new[] { ' ' }, skip + 1);
        return parts.Length > skip ? parts[skip] : string.Empty;
    }

    public static string Click(string path)
    {
        GameObject go = GameObject.Find(path);
        if (go == null)
        {
            return "no active object at " + path;
        }
        go.SendMessage("OnClick");
        return null;
    }

    /// <summary>
    /// Runs frames, a millisecond apart, until an object is active at the path, the panel that holds
    /// it is open and its dump shows the text (if any): at most 3000 frames, and more while 30
    /// seconds have not passed (a busy machine).
    /// </summary>
    public static string Wait(string path, string text)
    {
        Stopwatch clock = Stopwatch.StartNew();
        for (int i = 0; !Shown(GameObject.Find(path)) || (text != null && !Dump(path).Contains(text)); ++i)
        {
            if (Engine.QuitRequested || (i >= 3000 && clock.ElapsedMilliseconds >= 30000))
            {
                return text == null ? "no active object at " + path : "no \"" + text + "\" at " + path;
            }
            Engine.RunFrame();
            Thread.Sleep(1);
        }
        return null;
    }

    private static bool Shown(GameObject go)
    {
        for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
        {
            OpenClosePanel panel = t.GetComponent<OpenClosePanel>();
            if (panel != null)
            {
                return panel.IsOpened;
            }
        }
        return go != null;
    }

    public static string Input(string path, string text)
    {
        GameObject go = GameObject.Find(path);
        UIInput input = go != null ? go.GetComponent<UIInput>() : null;
        if (input == null)
        {
            return "no active input at " + path;
        }
        input.value = text;
        return null;
    }

    public static string Dump(string path)
    {
        StringBuilder sb = new StringBuilder();
        if (path != null)
        {
            GameObject go = GameObject.Find(path);
            if (go == null)
            {
                return "no active object at " + path;
            }
            Dump(go.transform, 0, sb);
        }
        else
        {
            foreach (UIRoot root in UnityEngine.Object.FindObjectsOfType<UIRoot>())
            {
                Dump(root.transform, 0, sb);
            }
        }
        return sb.ToString().TrimEnd();
    }

    private static void Dump(Transform t, int depth, StringBuilder sb)
    {
        // Blank objects (no component but the transform, no children) are left out.
        if (!t.gameObject.activeInHierarchy || (t.childCount == 0 && t.GetComponents<Component>().Length == 1))
        {
            return;
        }
        sb.Append(' ', depth * 2).Append(t.name);
        UILabel label = t.GetComponent<UILabel>();
        if (label != null && !string.IsNullOrEmpty(label.text))
        {
            sb.Append("  label: \"").Append(label.text).Append('"');
        }
        UISprite sprite = t.GetComponent<UISprite>();
        if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
        {
            sb.Append("  sprite: ").Append(sprite.spriteName);
        }
        UITexture texture = t.GetComponent<UITexture>();
        if (texture != null && texture.mainTexture != null)
        {
            sb.Append("  texture: ").Append(texture.mainTexture.name);
        }
        UIInput input = t.GetComponent<UIInput>();
        if (input != null)
        {
            sb.Append("  input: \"").Append(input.value).Append('"');
        }
        UIProgressBar bar = t.GetComponent<UIProgressBar>();
        if (bar != null)
        {
            sb.Append("  value: ").Append(bar.value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
        }
        if (t.GetComponent<UIButton>() != null)
        {
            sb.Append("  [button]");
        }
        sb.AppendLine();
        for (int i = 0; i < t.childCount; ++i)
        {
            Dump(t.GetChild(i), depth + 1, sb);
        }
    }
}
