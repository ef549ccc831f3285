/*
 * Runs the example program end to end on one scene with typed commands, and checks the lines it
 * prints: objects hidden or shown, text values and removals. Play feeds the commands through
 * standard input and calls the entry point of the assembly holding Scenes. It captures standard
 * output through Sounds and restores the input afterwards, even if the run throws.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The example prints what the screen shows: hidden objects, texts coming into view, removals.</summary>
public class ExampleTests : Game
{
    /// <summary>Runs the example on the scene with the commands, one a line, and returns its lines.</summary>
    static string[] Play(string scene, params string[] commands)
    {
        TextReader input = Console.In;
        Console.SetIn(new StringReader(string.Join("\n", commands) + "\n"));
        try
        {
            return Sounds(() => typeof(Scenes).Assembly.EntryPoint.Invoke(null, new object[] { new[] { scene } })).Split(Environment.NewLine);
        }
        finally
        {
            Console.SetIn(input);
        }
    }

    [Fact]
    public void The_menu_prints_its_locked_buttons_and_the_records_its_view_opens()
    {
        PlayerPrefs.SetInt("scenario", 2);
        PlayerPrefs.SetString("rank_1", "S");
        PlayerPrefs.SetInt("score_1", 376);
        string[] lines = Play("menu", "Scenario_button");

        Assert.Contains("hidden: scenario_view", lines);
        Assert.Contains("hidden: stage_button3", lines);
        Assert.Contains("hidden: ending_button", lines);
        Assert.DoesNotContain("hidden: stage_button2", lines);
        // Records are searched only after the view's shown line, so they must be printed when the
        // view opens.
        int opened = Array.IndexOf(lines, "shown: scenario_view");
        Assert.Contains("rank_1: S", lines.Skip(opened));
        Assert.Contains("score_1: 376", lines.Skip(opened));
    }

    [Fact]
    public void The_loading_screen_prints_its_removal_once_in_the_tutorial_and_after_Touch_Start()
    {
        // This plays the tutorial through its 11 taps, then opens stage 1's story, presses
        // Destroy_Button, taps 9 times and presses it again.
        string[] lines = Play("title", new[] { "SceneLoad" }.Concat(Enumerable.Repeat("tap", 11))
            .Concat(new[] { "SceneLoad1", "Destroy_Button" }).Concat(Enumerable.Repeat("tap", 9)).Append("Destroy_Button").ToArray());

        Assert.Contains("hidden: info_window", lines);
        string[] removed = lines.Where(l => l.StartsWith("removed: ")).ToArray();
        Assert.Equal(new[] { "removed: LoadingCanvas", "removed: LoadingCanvas" }, removed);
        int tutorial = Array.IndexOf(lines, "scene: message");
        // The tutorial's removal comes right after its scene line, and the second removal only
        // after Touch Start appears.
        Assert.Equal(tutorial + 1, Array.IndexOf(lines, "removed: LoadingCanvas"));
        Assert.True(Array.LastIndexOf(lines, "removed: LoadingCanvas") > Array.IndexOf(lines, "load_text: Touch Start"));
    }
}
