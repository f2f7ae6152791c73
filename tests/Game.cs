using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does and plays it with keys, for the tests.
/// </summary>
public static class Game
{
    /// <summary>
    /// Resets the engine, keeps settings in the given prefs file (a fresh one when none), registers the
    /// build, loads scene 0 and runs its first frame.
    /// </summary>
    public static void Start(bool mobile = false, string prefs = null)
    {
        Engine.Reset();
        PlayerPrefs.FilePath = prefs ?? Path.GetTempFileName();
        if (prefs == null)
        {
            File.Delete(PlayerPrefs.FilePath);
        }
        if (mobile)
        {
            Scenes.RegisterMobile();
        }
        else
        {
            Scenes.RegisterDesktop();
        }
        SceneManager.LoadScene(0);
        Engine.Step();
    }

    public static void Press(KeyCode key)
    {
        Input.Press(key);
        Engine.Step();
    }

    public static void Wait(float seconds)
    {
        Engine.Run(seconds);
    }

    public static T Find<T>() where T : Object
    {
        var found = Object.FindObjectsOfType(typeof(T));
        return found.Length > 0 ? (T)found[0] : null;
    }
}
