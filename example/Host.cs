// The host's part: runs frames on the engine stand-in and carries out the typed commands
// (pointer, wait, send, put, load, show). None of the game's logic is here.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
    readonly TextWriter output;

    public Host(string dataDir, TextWriter output)
    {
        this.output = output;
        Engine.Reset();
        Directory.CreateDirectory(dataDir);
        Application.persistentDataPath = Path.GetFullPath(dataDir);
        Engine.Log = output.WriteLine;
        Engine.SceneLoaded = index => output.WriteLine("Scene " + index + " loaded");
        Scenes.Register();
    }

    /// <summary>Carries out one command line; false once the game has quit.</summary>
    public bool Run(string line)
    {
        string[] w = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
        if (w.Length == 0 || w[0].StartsWith("#")) return !Engine.QuitRequested;
        try { Do(w); }
        catch (ArgumentException e) { output.WriteLine(e.Message); }
        return !Engine.QuitRequested;
    }

    void Do(string[] w)
    {
        switch (w[0])
        {
            case "press": Input.Press(Num(w[1]), Num(w[2])); Engine.Frame(); break;
            case "move": Input.Move(Num(w[1]), Num(w[2])); Engine.Frame(); break;
            case "release": Input.Release(); Engine.Frame(); break;
            case "wait": Wait(Num(w[1])); break;
            case "send": Find(w[1]).SendMessage(w[2], w.Length > 3 ? Arg(w[3]) : null); break;
            case "put": Transform t = Find(w[1]).transform; t.position = new Vector3(Num(w[2]), Num(w[3]), t.position.z); break;
            case "load": Engine.Load(int.Parse(w[1])); break;
            case "show": output.WriteLine(Show(w[1])); break;
            default: throw new ArgumentException("Unknown command: " + w[0]);
        }
    }

    public void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 60) && !Engine.QuitRequested; i++) Engine.Frame();
    }

    /// <summary>The object of that name, active or not; the newest where names repeat. PARENT/NAME is the child NAME of the newest PARENT.</summary>
    public static GameObject Find(string name)
    {
        string[] path = name.Split('/');
        GameObject go = Engine.Objects.LastOrDefault(o => o.name == path[0]);
        for (int i = 1; i < path.Length && go != null; i++) go = go.transform.FindChild(path[i])?.gameObject;
        if (go == null) throw new ArgumentException("No object named " + name);
        return go;
    }

    /// <summary>Where the object stands on the screen, in pixels.</summary>
    public static Vector3 Pixel(string name)
    {
        Camera cam = GameObject.Find("Main Camera").GetComponent<Camera>();
        return cam.WorldToScreenPoint(Find(name).transform.position);
    }

    public static string Show(string name)
    {
        GameObject go = Find(name);
        Vector3 px = Pixel(name);
        string line = name + (go.activeInHierarchy ? " active" : " inactive") + " at " + go.transform.position + " px (" + (int)px.x + ", " + (int)px.y + ")";
        SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
        if (sr != null) line += " sprite " + sr.sprite + " " + sr.color + " order " + sr.sortingOrder + (sr.enabled ? "" : " hidden");
        ParticleSystem ps = go.GetComponent<ParticleSystem>();
        if (ps != null) line += ps.isPlaying ? " playing" : " stopped";
        Image image = go.GetComponent<Image>();
        if (image != null) line += " image " + image.sprite + " " + image.color + (image.enabled ? "" : " hidden");
        Text text = go.GetComponentInChildren<Text>();
        if (text != null) line += " text \"" + (text.text ?? "").Replace("\r\n", "|") + "\"";
        Animator anim = go.GetComponent<Animator>();
        if (anim != null) line += " animator [" + string.Join(",", anim.bools.Where(b => b.Value).Select(b => b.Key)) + "]";
        return line;
    }

    static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static object Arg(string s) { return s == "true" || s == "false" ? (object)(s == "true") : int.Parse(s); }
}
