/*
 * Checks the menu: what it shows from the save, which scenario buttons the scenario key unlocks,
 * and the buttons that change scene. Buttons are called directly or by name through reflection. A
 * scene change shows the loading cover and happens on the next frame, so tests run one frame
 * before checking the scene.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
    [Fact]
    public void The_menu_shows_the_save_and_unlocks_the_stages_reached()
    {
        StartingSave();
        // Scenario 2 unlocks stage buttons up to 2, and records never written show 0.
        PlayerPrefs.SetInt("scenario", 2);
        PlayerPrefs.SetString("rank_1", "A");
        PlayerPrefs.SetInt("score_1", 320);
        Load("menu");
        Assert.Equal("LV.1\nHP:220\nMP:220", Text("Lv_text"));
        Assert.Equal("物理攻撃力:0\n物理防御力:0\n魔法攻撃力:0\n魔法防御力:0\n　　先制力10", Text("abcds_text"));
        Assert.Equal("300Gold\n0EXP", Text("g_exp_text"));
        Assert.False(Shown("NowLoading"));
        Assert.False(Shown("scenario_view"));

        menu_data menu = Script<menu_data>();
        menu.Scenario_button();
        Assert.Equal("トジル", Text("scenario_text"));
        Assert.True(Shown("tutorial_button"));
        Assert.True(Shown("stage_button2"));
        Assert.False(Shown("stage_button3"));
        Assert.Equal("A", Text("rank_1"));
        Assert.Equal("320", Text("score_1"));
        Assert.Equal("0", Text("score_2"));
        // A second press closes the view and restores the label.
        menu.Scenario_button();
        Assert.Equal("シナリオ", Text("scenario_text"));
        Assert.False(Shown("scenario_view"));

        menu.Shop_button();
        Assert.True(Shown("NowLoading"));
        Engine.Frame();
        Assert.Equal("shop", Engine.scene);
    }

    [Fact]
    public void Unlocking_stops_at_the_ending_button()
    {
        // Scenario 7, the value the ending leaves, shows stage 5 and the ending button.
        PlayerPrefs.SetInt("scenario", 7);
        Load("menu");
        Script<menu_data>().Scenario_button();

        Assert.True(Shown("stage_button5"));
        Assert.True(Shown("ending_button"));
    }

    [Theory]
    [InlineData("Skill_button", "skill")]
    [InlineData("Exp_button", "exp")]
    public void The_menu_buttons_open_their_screens(string button, string scene)
    {
        Load("menu");
        typeof(menu_data).GetMethod(button).Invoke(Script<menu_data>(), null);
        Engine.Frame();
        Assert.Equal(scene, Engine.scene);
    }

    [Theory]
    [InlineData("SceneLoad0", 0)]
    [InlineData("SceneLoad1", 1)]
    [InlineData("SceneLoad2", 2)]
    [InlineData("SceneLoad3", 3)]
    [InlineData("SceneLoad4", 4)]
    [InlineData("SceneLoad5", 5)]
    [InlineData("SceneLoadED", 6)]
    public void Each_scenario_button_saves_its_stage_and_opens_the_story(string button, int stage)
    {
        // SceneLoadED saves stage 6, whose story leads to the ending.
        Load("menu");
        typeof(menu_data).GetMethod(button).Invoke(Script<menu_data>(), null);
        Engine.Frame();
        Assert.Equal(stage, PlayerPrefs.GetInt("use_stage"));
        Assert.Equal("message", Engine.scene);
    }
}
