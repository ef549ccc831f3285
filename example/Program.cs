using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: builds the named scene (title when none is named), runs its frames, and
/// reads the player's commands, one a line: "tap" taps the screen, any other word presses the button
/// of that handler. After each, 10 s of game time run and what changed on the screen is printed.
/// </summary>
static class Program
{
    static Dictionary<GameObject, (bool active, bool inView, string text, GameObject parent)> screen = new Dictionary<GameObject, (bool, bool, string, GameObject)>();

    static void Main(string[] args)
    {
        Engine.SceneBuilder = name =>
        {
            Console.WriteLine("scene: " + name);
            screen = screen.Where(o => Engine.Objects.Contains(o.Key)).ToDictionary(o => o.Key, o => o.Value);
            Scenes.Build(name);
        };
        Engine.LoadScene(args.Length > 0 ? args[0] : "title");
        Play(null);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string word = line.Trim();
            if (word == "tap")
            {
                Engine.Tap();
                Play(null);
            }
            else if (word != "")
            {
                var button = Engine.Scripts
                    .Select(s => (script: s, handler: s.GetType().GetMethod(word, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes)))
                    .FirstOrDefault(b => b.handler != null);
                if (button.handler == null)
                {
                    Console.WriteLine("no button answers " + word + " here");
                }
                else
                {
                    Play(() => button.handler.Invoke(button.script, null));
                }
            }
        }
    }

    /// <summary>Presses the button, runs 10 s of game time and prints what changed.</summary>
    static void Play(Action press)
    {
        try
        {
            press?.Invoke();
            Engine.Run(10f);
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + (e.InnerException ?? e).Message);
        }
        var now = Engine.Objects.ToDictionary(o => o, o => (active: o.activeSelf, inView: o.activeInHierarchy, text: o.GetComponent<Text>()?.text, parent: o.transform.parent?.gameObject));
        foreach (var (obj, state) in screen.Where(o => !now.ContainsKey(o.Key) && (o.Value.parent == null || now.ContainsKey(o.Value.parent))))
        {
            Console.WriteLine("removed: " + obj.name);
        }
        foreach (var (obj, state) in now)
        {
            if (!screen.TryGetValue(obj, out var before))
            {
                if (!state.active)
                {
                    Console.WriteLine("hidden: " + obj.name);
                }
                else if (state.inView && !string.IsNullOrEmpty(state.text))
                {
                    Console.WriteLine(obj.name + ": " + state.text.Replace("\n", "\\n"));
                }
                continue;
            }
            if (state.active != before.active)
            {
                Console.WriteLine((state.active ? "shown: " : "hidden: ") + obj.name);
            }
            if (state.text != before.text || state.inView && !before.inView && !string.IsNullOrEmpty(state.text))
            {
                Console.WriteLine(obj.name + ": " + state.text.Replace("\n", "\\n"));
            }
        }
        screen = now;
    }
}
