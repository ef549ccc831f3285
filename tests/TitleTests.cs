/*
 * Tests drive the title, menu and stage scenes by calling button handlers directly and stepping
 * frames. They check the loading canvas, the choice between tutorial and menu based on the saved
 * scenario, the save-reset dialogs and background scrolling. PlayerPrefs is the state carried
 * between scene loads, so each test sets keys before loading.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TitleTests : Game
{
    [Fact]
    public void Start_plays_the_tutorial_with_no_save_and_goes_to_the_menu_with_one()
    {
        Load("title");
        // The reference is taken before SceneLoad so the same object can be checked once it
        // becomes active.
        GameObject nowLoading = Script<move_menu>().NowLoading;
        Assert.False(nowLoading.activeSelf);

        Script<move_menu>().SceneLoad();

        Assert.True(nowLoading.activeSelf);
        // With no scenario key saved, one frame after SceneLoad the scene is "message"; the next
        // frame lets the tutorial text appear.
        Engine.Frame();
        Assert.Equal("message", Engine.scene);
        Engine.Frame();
        Assert.Equal("システム", Text("stand_text"));

        // With scenario 1 saved, the same load leads to "menu" instead.
        PlayerPrefs.SetInt("scenario", 1);
        Load("title");
        Script<move_menu>().SceneLoad();
        Engine.Frame();
        Assert.Equal("menu", Engine.scene);
    }

    [Fact]
    public void Loading_shows_a_tip_is_kept_and_is_removed_only_once_the_battle_is_ready()
    {
        HashSet<string> tips = new HashSet<string>();
        // Twenty loads give the tip several chances to differ; the test needs at least two
        // distinct titles.
        for (int i = 0; i < 20; i++)
        {
            Load("menu");
            Assert.NotEqual("", Text("tips_text"));
            tips.Add(Text("tips_title_text"));
            // The canvas is removed so the next menu load starts without one.
            UnityEngine.Object.Destroy(GameObject.Find("LoadingCanvas"));
        }
        Assert.True(tips.Count > 1);
        Load("menu");
        GameObject canvas = GameObject.Find("LoadingCanvas");
        // Before a battle is ready, this call leaves the canvas shown.
        Script<Loading>().Destroy_Button();
        Assert.True(Shown("LoadingCanvas"));

        Script<menu_data>().SceneLoad1();
        Engine.Frame();
        Engine.Frame();
        Tap(9);
        Assert.Equal("stage", Engine.scene);
        Engine.Frame();
        // The same canvas object survives the change into the stage scene.
        Assert.Same(canvas, GameObject.Find("LoadingCanvas"));
        Assert.Equal("Touch Start", Text("load_text"));
        Script<Loading>().Destroy_Button();
        Assert.False(Shown("LoadingCanvas"));
    }

    [Fact]
    public void The_tutorial_removes_the_loading_screen_by_itself()
    {
        Load("title");
        Script<move_menu>().SceneLoad();
        Engine.Frame();
        Assert.True(Shown("LoadingCanvas"));
        Engine.Frame();
        Assert.False(Shown("LoadingCanvas"));
    }

    [Fact]
    public void Save_reset_asks_then_clears_every_key()
    {
        PlayerPrefs.SetInt("scenario", 3);
        PlayerPrefs.SetString("rank_1", "S");
        Load("title");
        _delete_ reset = Script<_delete_>();
        Assert.False(Shown("info_window"));

        reset.Deleate_button();
        Assert.True(Shown("info_window"));
        reset.No_button();
        Assert.False(Shown("info_window"));
        Assert.Equal(3, PlayerPrefs.GetInt("scenario"));

        reset.Deleate_button();
        reset.Yes_button();
        Assert.False(Shown("info_window"));
        Assert.True(Shown("info_window2"));
        Assert.Equal(0, PlayerPrefs.GetInt("scenario"));
        Assert.Equal("", PlayerPrefs.GetString("rank_1"));
        reset.Ok_button();
        Assert.False(Shown("info_window2"));

        PlayerPrefs.SetInt("gold", 10);
        // debug also clears keys written after the reset, so gold 10 reads back as 0.
        reset.debug();
        Assert.Equal(0, PlayerPrefs.GetInt("gold"));
    }

    [Fact]
    public void The_background_moves_left_every_frame()
    {
        Load("title");
        Transform background = GameObject.Find("BG").transform;
        float x = background.position.x;

        Engine.Run(1f);

        // After one second the x position is 0.6 units lower, compared to three decimal places.
        Assert.Equal(x - 0.6f, background.position.x, 3);
    }
}
