/*
 * Checks the story screen, which shows one line per tap with its speaker, then moves to the menu,
 * a stage or the ending depending on use_stage. The tutorial, played for use_stage 0, writes the
 * starting save on an empty save. Replaying it keeps an existing save.
 */
using UnityEngine;
using Xunit;

public class StoryTests : Game
{
    [Fact]
    public void The_tutorial_shows_a_line_a_tap_and_writes_the_starting_save()
    {
        // An empty save has use_stage 0, which plays the tutorial.
        Load("message");
        Assert.Equal("システム", Text("stand_text"));
        Assert.StartsWith("画面をクリックすると", Text("panel_text"));
        Tap(1);
        Assert.StartsWith("このゲームは", Text("panel_text"));
        Tap(9);
        Assert.StartsWith("説明は以上です。", Text("panel_text"));
        // After 10 taps the last line is up and the scene has not changed; the 11th tap leaves.
        Assert.Equal("message", Engine.scene);

        Tap(1);

        Assert.Equal("menu", Engine.scene);
        Assert.Equal(1, PlayerPrefs.GetInt("scenario"));
        Assert.Equal(1, PlayerPrefs.GetInt("Lv"));
        Assert.Equal(220f, PlayerPrefs.GetFloat("HP"));
        Assert.Equal(220f, PlayerPrefs.GetFloat("MP"));
        Assert.Equal(0, PlayerPrefs.GetInt("A_base") + PlayerPrefs.GetInt("B_base") + PlayerPrefs.GetInt("C_base") + PlayerPrefs.GetInt("D_base"));
        Assert.Equal(10, PlayerPrefs.GetInt("S_base"));
        Assert.Equal("スティング 35/9", PlayerPrefs.GetString("A_skil_name") + " " + PlayerPrefs.GetInt("A") + "/" + PlayerPrefs.GetInt("A_cost"));
        Assert.Equal("ブルースパーク 25/5", PlayerPrefs.GetString("C_skil_name") + " " + PlayerPrefs.GetInt("C") + "/" + PlayerPrefs.GetInt("C_cost"));
        Assert.Equal("ジェットスティング 85/185", PlayerPrefs.GetString("SP_skil_name") + " " + PlayerPrefs.GetInt("SP") + "/" + PlayerPrefs.GetInt("SP_cost"));
        Assert.Equal(1, PlayerPrefs.GetInt("SP_atk"));
        Assert.Equal(300, PlayerPrefs.GetInt("gold"));
        Assert.Equal(0, PlayerPrefs.GetInt("exp"));
    }

    [Fact]
    public void Replaying_the_tutorial_keeps_the_save()
    {
        StartingSave();
        PlayerPrefs.SetInt("scenario", 4);
        PlayerPrefs.SetInt("gold", 5);
        // SceneLoad0 sets use_stage 0; one frame loads the story and the next starts it, then 11
        // taps reach the menu.
        Script<menu_data>().SceneLoad0();
        Engine.Frame();

        Engine.Frame();
        Tap(11);

        Assert.Equal("menu", Engine.scene);
        Assert.Equal(4, PlayerPrefs.GetInt("scenario"));
        Assert.Equal(5, PlayerPrefs.GetInt("gold"));
    }

    [Fact]
    public void A_story_changes_speakers_line_by_line_and_then_goes_to_the_battle()
    {
        PlayerPrefs.SetInt("use_stage", 2);
        Load("message");
        Tap(1);
        Assert.Equal("アストリット", Text("stand_text"));
        Tap(1);
        Assert.Equal("女性", Text("stand_text"));
        Tap(1);
        Assert.Equal("アストリット", Text("stand_text"));
        Tap(1);
        Assert.Equal("男性", Text("stand_text"));
        Tap(1);
        Assert.Equal("アストリット", Text("stand_text"));
        Tap(1);
        Assert.Equal("女性", Text("stand_text"));
        // image4 appears within the next three taps, and two more reach the last line.
        Assert.False(Shown("image4"));
        Tap(3);
        Assert.True(Shown("image4"));
        Tap(2);
        Assert.Equal("message", Engine.scene);

        Tap(1);

        Assert.Equal("stage", Engine.scene);
        // No active object named Canvas is left once the stage scene loads.
        Assert.False(Shown("Canvas"));
    }

    [Fact]
    public void The_last_story_goes_to_the_ending()
    {
        PlayerPrefs.SetInt("use_stage", 6);
        Load("message");
        Assert.Equal("ミナヅキ", Text("stand_text"));

        // Stage 6's story ends after nine taps and opens the ending.
        Tap(9);

        Assert.Equal("ending", Engine.scene);
    }
}
