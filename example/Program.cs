// The start: an example host that does the Unity engine's part for the game. It builds the scenes
// (Scenes.cs), loads the first, runs frames and takes a player's actions as commands, one a line.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Start("playerprefs.txt");
        // Commands are read until input ends or Application.Quit sets Engine.quit; each line runs
        // to completion, frames included, before the next is read.
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;) Run(line);
    }

    /// <summary>Runs one command: wait, click, key, axis, enter, exit or show.</summary>
    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            // A blank line splits into no words, so FirstOrDefault gives null and nothing runs.
            switch (words.FirstOrDefault())
            {
                case null: break;
                case "wait": Frames(float.Parse(words[1])); break;
                case "key":
                    var key = Enum.Parse<KeyCode>(words[1]);
                    Input.SetKey(key, true);
                    // The key stays held for the given seconds, one frame by default; GetKeyDown
                    // sees it only in the first frame, since each frame clears the down set.
                    Frames(words.Length > 2 ? float.Parse(words[2]) : Engine.Step);
                    Input.SetKey(key, false);
                    break;
                // All words between the command and the last form the axis name, so "axis Mouse X
                // 0.5" sets "Mouse X"; the value holds until set again.
                case "axis": Input.SetAxis(string.Join(" ", words[1..^1]), float.Parse(words[^1])); break;
                // These run as the frame's input event, after a pending load and Start, and their
                // errors are logged by Engine.Guard rather than caught below.
                case "click": Engine.Frame(() => Click(Active(words[1]), words[2], words[3..])); break;
                case "enter": Engine.Frame(() => Touch("OnTriggerEnter", string.Join(" ", words[1..]))); break;
                case "exit": Engine.Frame(() => Touch("OnTriggerExit", string.Join(" ", words[1..]))); break;
                case "show": Show(); break;
                default: Console.WriteLine($"unknown command '{words[0]}'"); break;
            }
        }
        catch (Exception e)
        {
            // Bad numbers, unknown key names and missing words land here; the line is reported and
            // the loop goes on.
            Console.WriteLine($"'{line}': {e.Message}");
        }
    }

    static void Frames(float seconds)
    {
        // Seconds become whole frames of 0.02 s: 1 gives 50 frames, less than half a step gives
        // none, and a quit stops the count early.
        for (var n = (int)Math.Round(seconds / Engine.Step); n > 0 && !Engine.quit; n--) Engine.Frame();
    }

    static GameObject Active(string name) =>
        GameObject.Find(name) ?? throw new ArgumentException($"no active object '{name}'");

    // What a button or input-field event does; the lookups run in the frame, after a pending scene load.
    static void Click(GameObject go, string method, string[] args)
    {
        // The first script on the object with a public method of that name wins.
        var (script, m) = go.GetComponents<MonoBehaviour>().Select(s => (s, s.GetType().GetMethod(method))).FirstOrDefault(p => p.Item2 != null);
        if (m == null) throw new ArgumentException($"'{go.name}' has no method '{method}'");
        // Each word is converted to its parameter's type; extra words are ignored, too few throw.
        m.Invoke(script, m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType)).ToArray());
    }

    static void Touch(string message, string trigger)
    {
        var collider = Active(trigger).GetComponent<Collider>() ?? throw new ArgumentException($"'{trigger}' has no collider");
        Active("FPS Player").SendMessage(message, collider);
    }

    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects()) Print(root.transform, "  ");
        Console.WriteLine("PlayerPrefs " + string.Join(" ", PlayerPrefs.Saved.OrderBy(p => p.Key).Select(p => $"{p.Key}={p.Value}")));
        Console.WriteLine($"Time.timeScale {Time.timeScale}, AudioListener.volume {AudioListener.volume}");
    }

    static void Print(Transform t, string indent)
    {
        var go = t.gameObject;
        if (!go.activeSelf) return;
        var line = indent + go.name;
        if (go.GetComponent<Text>() is Text text) line += $" \"{text.text}\"";
        if (go.GetComponent<InputField>() is InputField field) line += $" \"{field.text}\"";
        if (go.GetComponent<Image>() is Image image) line += $" fill {image.fillAmount}";
        if (go.GetComponent<Button>() is Button button) line += button.interactable ? " interactable" : " not interactable";
        if (!t.position.Equals(Vector3.zero)) line += " at " + t.position;
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), indent + "  ");
    }
}
