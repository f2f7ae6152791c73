using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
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
    /// The scripts' static fields with the values a fresh process starts with.
    /// </summary>
    private static readonly List<(FieldInfo, object)> statics = new List<(FieldInfo, object)>();

    static Game()
    {
        foreach (Type type in typeof(GameManagerRender).Assembly.GetTypes())
        {
            RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!f.IsLiteral && !f.IsInitOnly && !type.ContainsGenericParameters)
                {
                    statics.Add((f, f.GetValue(null)));
                }
            }
        }
    }

    /// <summary>
    /// Resets the engine and the scripts' statics as a fresh process has them, keeps settings in the given
    /// prefs file (a fresh one when none), registers the build, loads scene 0 and runs its first frame.
    /// </summary>
    public static void Start(bool mobile = false, string prefs = null)
    {
        Engine.Reset();
        foreach (var (field, value) in statics)
        {
            field.SetValue(null, value);
        }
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

    public static T Find<T>() where T : UnityEngine.Object
    {
        var found = UnityEngine.Object.FindObjectsOfType(typeof(T));
        return found.Length > 0 ? (T)found[0] : null;
    }
}
