/*
 * Gives each xunit test a fresh game. The constructor points PlayerPrefs at a temporary file of
 * its own and the web service at its own address, resets the engine, screen, purchases and the
 * static lives count, then loads and initialises the game details. Dispose resets the engine again
 * and deletes that file. Tests then use the helpers: Load and Click act and then step the engine,
 * Wait runs it for some seconds, and the rest read what was drawn or reach private members by
 * reflection. Parallel runs are turned off because environment variables and static fields are
 * shared by the whole process.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh world: its own PlayerPrefs file, a web service address that refuses,
/// no scene, no purchases; then it drives the host's scenes as a player would.
/// </summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// The Guid in the name gives every test instance its own file, so no test reads prefs that
    /// another one wrote.
    /// </summary>
    readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

    protected GameTest()
    {
        // Both variables are set before any of the calls below run, so each of those calls that
        // reads them sees this test's values.
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
        Environment.SetEnvironmentVariable("WEBSERVICE_URL", "http://127.0.0.1:9/TORBENIAWebInterface.asmx");
        Scenes.Register();
        Engine.Reset();
        Engine.SetScreen(720, 1280);
        Unibiller.Reset();
        // livesCount is static and outlives a test, and some tests set it to 0, so it is put back
        // here.
        Controller_MainGame.livesCount = 3;
        GameUtils.LoadGameDetails();
        GameUtils.InitialiseGame();
    }

    public virtual void Dispose()
    {
        Engine.Reset();
        File.Delete(prefsFile);
    }

    /// <summary>
    /// Load steps once and Click steps twice after acting, so callers look at the state that
    /// follows the action.
    /// </summary>
    protected void Load(string scene)
    {
        Engine.LoadScene(scene);
        Engine.Step();
    }

    protected void Click(string name, int nth = 0)
    {
        Engine.Click(name, nth);
        Engine.Step();
        Engine.Step();
    }

    protected void Wait(float seconds) { Engine.Run(seconds); }

    /// <summary>What the scripts print to the console while the action runs.</summary>
    protected static string Printed(Action action)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        // Console.Out is restored in finally, so a failing action still leaves later output going
        // to the real console.
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    protected static string[] Texts()
    {
        // Null and empty texts are dropped, so Assert.Contains compares only strings that were
        // drawn.
        return Engine.Drawn.Select(c => c.Text).Where(t => !string.IsNullOrEmpty(t)).ToArray();
    }

    protected static bool Drew(string styleOrText)
    {
        // One string is matched against the style, the text and the texture of every drawn
        // element, so a button style such as "restartButton" works here.
        return Engine.Drawn.Any(c => c.Style == styleOrText || c.Text == styleOrText || c.Texture == styleOrText);
    }

    protected static GameObject[] Tagged(string tag) { return GameObject.FindGameObjectsWithTag(tag); }

    protected static T Field<T>(object target, string name)
    {
        // A misspelled name makes GetField return null, and the test then fails with a
        // NullReferenceException and not a clear message. The same holds for GetMethod in Call.
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    protected static object Call(object target, string method, params object[] args)
    {
        return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
    }

    protected static T Script<T>() where T : Component
    {
        // First throws InvalidOperationException when no scene object has a T.
        return Engine.SceneObjects().Select(g => g.GetComponent<T>()).First(c => c != null);
    }
}
