using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host, not the game: it plays Unity's part. It registers the scenes, loads the first one,
/// runs frames and reads the player's commands from standard input, one a line.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "HomeScene");
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            Run(line);
    }

    /// <summary>Loads the first scene and lets its objects start, as the player opens the app.</summary>
    public static void Start(string scene)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>Echoes and carries out one command of the player.</summary>
    public static void Run(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        Console.WriteLine("> " + string.Join(" ", w));
        switch (w[0])
        {
            case "tap":
                Tap(w[1], w.Length > 2 ? int.Parse(w[2]) : 0);
                Engine.Frame();
                break;
            case "down":
            case "move":
                Engine.Touch(w[0] == "down" ? TouchPhase.Began : TouchPhase.Moved, new Vector2(float.Parse(w[1]), float.Parse(w[2])));
                Engine.Frame();
                break;
            case "up":
                Engine.Touch(TouchPhase.Ended);
                Engine.Frame();
                break;
            case "key":
                Engine.Key(KeyCode.Escape);
                Engine.Frame();
                break;
            case "wait":
                Engine.Run(float.Parse(w[1]));
                break;
            case "pause":
            case "resume":
                Engine.Pause(w[0] == "pause");
                break;
            case "net":
                Application.internetReachability = w[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
            case "look":
                Look();
                break;
            default:
                Console.WriteLine("unknown command: " + w[0]);
                break;
        }
    }

    /// <summary>
    /// Presses the Button, or flips the Toggle, on the N-th active object of that name, else the last.
    /// While the pop-ups' dim blocks touches, only what is drawn above it (later in the hierarchy) can be pressed.
    /// </summary>
    static void Tap(string name, int n)
    {
        var all = Engine.Hierarchy().ToList();
        int dim = all.FindIndex(g => g.GetComponent<PopupDimBackground>() != null && g.GetComponent<CanvasGroup>().blocksRaycasts);
        var found = all.Skip(dim + 1).Where(g => g.name == name && (g.GetComponent<Button>() != null || g.GetComponent<Toggle>() != null)).ToList();
        if (found.Count == 0 || n > found.Count)
        {
            Console.WriteLine("nothing to tap: " + name);
            return;
        }
        var go = n > 0 ? found[n - 1] : found.Last();
        var toggle = go.GetComponent<Toggle>();
        var button = go.GetComponent<Button>();
        Engine.Call(() =>
        {
            if (toggle != null) toggle.isOn = !toggle.isOn;
            else if (button.interactable) button.onClick.Invoke();
        });
    }

    /// <summary>Prints the active scene, then each active object that shows something.</summary>
    static void Look()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (var go in Engine.Hierarchy())
        {
            if (Transparent(go)) continue;
            var shown = new List<string>();
            var text = go.GetComponent<Text>()?.text ?? go.GetComponent<TextMeshProUGUI>()?.text;
            if (text != null) shown.Add("\"" + text + "\"");
            var button = go.GetComponent<Button>();
            if (button != null) shown.Add(button.interactable ? "(button)" : "(button, disabled)");
            var toggle = go.GetComponent<Toggle>();
            if (toggle != null) shown.Add(toggle.isOn ? "[x]" : "[ ]");
            var image = go.GetComponent<Image>();
            if (image != null && image.sprite != null) shown.Add("sprite=" + image.sprite.name);
            var sprite = go.GetComponent<SpriteRenderer>();
            if (sprite != null)
                shown.Add("sprite=" + (sprite.sprite != null ? sprite.sprite.name : "none") + " at " + (Vector2)sprite.transform.position);
            if (shown.Count == 0) continue;
            int depth = 0;
            for (var t = go.transform.parent; t != null; t = t.parent) depth++;
            Console.WriteLine(new string(' ', 2 * depth) + go.name + " " + string.Join(" ", shown));
        }
    }

    /// <summary>Under a CanvasGroup faded out to nothing.</summary>
    static bool Transparent(GameObject go)
    {
        for (var t = go.transform; t != null; t = t.parent)
        {
            var group = t.GetComponent<CanvasGroup>();
            if (group != null && group.alpha <= 0) return true;
        }
        return false;
    }
}
