using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene and an empty save, loads scenes with the example's own
/// scene builder, presses buttons by their handlers and runs frames.
/// </summary>
public abstract class Game
{
    protected Game()
    {
        foreach (GameObject root in Engine.Objects.Where(o => o.transform.parent == null).ToArray())
        {
            UnityEngine.Object.Destroy(root);
        }
        Engine.SceneBuilder = Scenes.Build;
        PlayerPrefs.DeleteAll();
    }

    /// <summary>Loads the scene and runs its first frame, where its scripts start.</summary>
    protected static void Load(string scene)
    {
        Engine.LoadScene(scene);
        Engine.Frame();
    }

    /// <summary>Taps the screen n times, a frame each.</summary>
    protected static void Tap(int n)
    {
        for (int i = 0; i < n; i++)
        {
            Engine.Tap();
            Engine.Frame();
        }
    }

    /// <summary>Plays the tutorial on an empty save, which writes the starting save, and reaches the menu.</summary>
    protected static void StartingSave()
    {
        Load("message");
        Tap(11);
        Engine.Frame();
    }

    protected static T Script<T>() => Engine.Scripts.OfType<T>().First();

    /// <summary>The text that the named object holds, shown or not.</summary>
    protected static string Text(string name) => Engine.Objects.First(o => o.name == name).GetComponent<Text>().text;

    protected static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>What the action prints: the sounds it plays, one "sound: NAME" line each, and the example's lines.</summary>
    protected static string Sounds(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter sounds = new StringWriter();
        Console.SetOut(sounds);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return sounds.ToString();
    }
}
