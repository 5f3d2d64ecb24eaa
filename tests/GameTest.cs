/*
 * Base class for the game tests: each test writes saved PlayerPrefs lines to its own temporary
 * file, captures console output, starts the game on that file and drives it with text commands
 * through Program.Run. Tests run one at a time because Console.SetOut and the game's statics are
 * process-wide.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh as the example does, with its own PlayerPrefs file, and
/// drives it with the example's commands.</summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new();
    readonly TextWriter console = Console.Out;
    protected readonly string prefs = Path.GetTempFileName();

    /// <summary>
    /// The file is written before Scenes.Start, and the console is redirected before it too, so
    /// startup reads the saved lines and the messages it prints are counted.
    /// </summary>
    protected void Begin(params string[] saved)
    {
        File.WriteAllLines(prefs, saved);
        Console.SetOut(output);
        Scenes.Start(prefs);
    }

    /// <summary>From the splash screen through the main menu to level selection.</summary>
    protected void ToLevelSelection(params string[] saved)
    {
        Begin(saved);
        Play("wait 3.5", "click MainMenu play", "wait 3.5");
    }

    protected void ToLevel(int level, params string[] saved)
    {
        ToLevelSelection(saved);
        Play($"click LevelSelection LoadTheLevel1932 {level}", "wait 3.5");
    }

    protected static void Play(params string[] commands)
    {
        foreach (var command in commands) Program.Run(command);
    }

    /// <summary>
    /// Splitting on the text gives one more piece than the number of times it occurs: "a x b x"
    /// split on "x" gives three pieces, so the count is 2.
    /// </summary>
    protected int Count(string printed) => output.ToString().Split(printed).Length - 1;
    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static UIScript UI => UnityEngine.Object.FindObjectOfType<UIScript>();
    protected static bool Shown(GameObject parent, int child) => parent.transform.GetChild(child).gameObject.activeSelf;
    protected static int ShownCount(GameObject parent) => Enumerable.Range(0, parent.transform.childCount).Count(i => Shown(parent, i));

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.Equal(expected.x, actual.x, 3);
        Assert.Equal(expected.y, actual.y, 3);
        Assert.Equal(expected.z, actual.z, 3);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
        // A test may set this static flag; clearing it keeps later tests on the saved level.
        Scenes.levelchecker = false;
    }
}
