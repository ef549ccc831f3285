using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code, from what its scripts look up: the engine's scenes and the
/// game's art are not here. Objects are made in the order that the scripts' Finds need.
/// </summary>
public static class Scenes
{
    public static void Build(string scene)
    {
        // A name with no case builds nothing, so only the objects kept by DontDestroyOnLoad
        // remain.
        switch (scene)
        {
            case "title":
                LoadingCanvas();
                // On the title, Back makes the start button as a move_menu with its own inactive
                // NowLoading.
                Back("start_button");
                Obj("info_window");
                Obj("info_window2");
                Obj("delete_button").AddComponent<_delete_>();
                Obj("BG").AddComponent<BG>();
                break;
            case "message":
                LoadingCanvas();
                GameObject canvas = Obj("Canvas");
                Label("stand_text", canvas);
                Label("panel_text", canvas);
                GameObject images = Obj("images_parent", canvas);
                for (int i = 0; i < 6; i++)
                {
                    // These are image0 to image5, each with an Image so that a script can set its
                    // colour.
                    Obj("image" + i, images).AddComponent<Image>();
                }
                // It is made inactive, so Find cannot see it; the message script gets it through
                // its field, after its Awake but before Start runs in the first frame.
                GameObject nowLoading = Obj("NowLoading", canvas, false);
                Obj("message").AddComponent<message>().NowLoading = nowLoading;
                break;
            case "menu":
                LoadingCanvas();
                GameObject content = Obj("Content", Obj("scenario_view"));
                // Both arrays have 10 slots, but the loop fills only slots 0 to 4: slot 0 holds
                // stage_button1's rank_1 and score_1, and slot 4 holds stage_button5's.
                Text[] rank = new Text[10], score = new Text[10];
                for (int i = 0; i < 7; i++)
                {
                    // Index 0 is tutorial_button, 1 to 5 are stage_button1 to stage_button5, and 6
                    // is ending_button, all under scenario_view/Content.
                    GameObject button = Obj(i == 0 ? "tutorial_button" : i == 6 ? "ending_button" : "stage_button" + i, content);
                    if (i >= 1 && i <= 5)
                    {
                        rank[i - 1] = Label("rank_" + i, button);
                        score[i - 1] = Label("score_" + i, button);
                    }
                }
                // Unlike the one Back makes, this NowLoading is active, so Find can see it.
                Obj("NowLoading");
                Label("scenario_text", Obj("scenario_button"), "シナリオ");
                Label("Lv_text");
                Label("abcds_text");
                Label("g_exp_text");
                Sound("SE_ok");
                // The arrays are assigned after AddComponent, so Awake has already run without
                // them, while Start in the first frame sees them.
                menu_data menu = Obj("menu_data").AddComponent<menu_data>();
                menu.rank = rank;
                menu.score = score;
                break;
            case "shop":
                // The shop calls no LoadingCanvas, so a loading screen is here only if one was
                // kept through the load.
                Back("back_button");
                GameObject got_view = Obj("got_view");
                Label("h_text", got_view);
                Label("m_text", got_view);
                Label("loss_g_text", Obj("safe_view"));
                Label("gold_text");
                Label("item_button_text", Obj("item_button"), "もちもの");
                Sound("SE_gold");
                Sound("SE_ok");
                Sound("SE_no");
                Obj("shop_data").AddComponent<shop_data>();
                break;
            case "skill":
                Back("back_button");
                foreach (string kind in new[] { "A", "C", "SP" })
                {
                    // For each of A, C and SP, kind_view holds kind_content, which holds
                    // kind1_skill to kind4_skill; kind_skill_name and kind_info are roots.
                    GameObject list = Obj(kind + "_content", Obj(kind + "_view"));
                    for (int i = 1; i <= 4; i++)
                    {
                        Obj(kind + i + "_skill", list);
                    }
                    Label(kind + "_skill_name");
                    Label(kind + "_info");
                }
                Obj("close_button");
                Label("Lv_text");
                Sound("SE_ok");
                Sound("SE_skill");
                GameObject skill = Obj("skill_data");
                // The four skill scripts share one object, and each gets Awake in the order it is
                // added.
                skill.AddComponent<skill_data>();
                skill.AddComponent<A_skill_data>();
                skill.AddComponent<C_skill_data>();
                skill.AddComponent<SP_skill_data>();
                break;
            case "exp":
                Back("back_button");
                GameObject lv_view = Obj("Lv_view");
                foreach (string name in new[] { "Lvup_text", "HPup_text", "MPup_text" })
                {
                    Label(name, lv_view);
                }
                GameObject base_view = Obj("base_view");
                foreach (string name in new[] { "Aup_text", "Bup_text", "Cup_text", "Dup_text", "Sup_text" })
                {
                    Label(name, base_view);
                }
                GameObject p_view = Obj("P_view");
                int[] prices = { 400, 700, 1500, 600, 800 };
                for (int i = 1; i <= 5; i++)
                {
                    // For i 1 to 5 this makes P1_text to P5_text; for example, i 3 gives P3_text
                    // with the text EXP -1500.
                    Label("P" + i + "_text", p_view, "EXP -" + prices[i - 1]);
                }
                Label("Lv_text");
                Label("next_get_skill");
                Label("abcds_text");
                Obj("close_button");
                Label("exp_text");
                Sound("SE_skill");
                Sound("SE_ok");
                Sound("SE_no");
                GameObject exp = Obj("exp_data");
                exp.AddComponent<exp_data>();
                exp.AddComponent<_get_button>();
                break;
            case "stage":
                LoadingCanvas();
                GameObject backgrounds = Obj("BG_parent");
                for (int i = 1; i <= 5; i++)
                {
                    Obj("BG_stage" + i, backgrounds);
                }
                Sound("BGM1");
                GameObject enemies = Obj("enemy_parent");
                foreach (string name in new[] { "enemy_image1", "enemy_image2", "enemy_image3", "enemy_image4", "enemy_image5", "enemy_boss_image1", "enemy_boss_image3", "enemy_boss_image4" })
                {
                    Obj(name, enemies);
                }
                GameObject panels = Obj("panel_parent");
                GameObject item_panel = null;
                foreach (string name in new[] { "next_panel", "command_panel", "skill_panel", "item_panel", "victory_panel", "result_panel", "unused_panel" })
                {
                    GameObject panel = Obj(name, panels);
                    // The loop keeps the panel named item_panel so that the six item labels can be
                    // parented to it.
                    item_panel = name == "item_panel" ? panel : item_panel;
                }
                GameObject texts = Obj("text_parent");
                foreach (string name in new[] { "message_text", "lv_text", "hp_text", "mp_text", "sp_text", "enemy_hp_text", "a_info_text", "c_info_text",
                    "sp_info_text", "damage_text", "skill_name_text", "sp_name_text", "passive_text", "enemy_passive_text" })
                {
                    Label(name, texts);
                }
                GameObject sounds = Obj("SE_parent");
                foreach (string name in new[] { "SE_button", "SE_heal", "SE_skill", "SE_passive", "SE_hit", "SE_magic", "SE_slash", "SE_special", "SE_ice", "SE_win" })
                {
                    Sound(name, sounds);
                }
                Text[] item = new Text[6];
                string[] items = { "h", "m", "hs", "ms", "hh", "mh" };
                for (int i = 0; i < 6; i++)
                {
                    // The slot order is h, m, hs, ms, hh, mh, so item[2] is hs_item_text, under
                    // item_panel.
                    item[i] = Label(items[i] + "_item_text", item_panel);
                }
                // The item array is set after Awake, in time for Start in the first frame.
                Obj("stage_data").AddComponent<stage_data>().item = item;
                break;
            case "result":
                Back("back_button");
                GameObject results = Obj("text_parent");
                foreach (string name in new[] { "exp_text", "gold_text", "hp_text", "mp_text", "item_text", "overkill_text", "hp_rank", "mp_rank",
                    "item_rank", "overkill_rank", "total_rank", "total_exp_text", "total_gold_text", "multiplier_text", "score_text" })
                {
                    Label(name, results);
                }
                Obj("result_data").AddComponent<result_data>();
                break;
            case "gameover":
                Back("back_button");
                Label("gameover_text", null, "GAME OVER");
                Obj("gameover").AddComponent<gameover>();
                break;
            case "ending":
                LoadingCanvas();
                GameObject pages = Obj("text_parent");
                for (int i = 1; i <= 4; i++)
                {
                    // The pages start as (page 1) to (page 4).
                    Label("page" + i, pages, "(page " + i + ")");
                }
                Obj("NowLoading");
                Obj("ending_data").AddComponent<ending_data>();
                break;
        }
    }

    /// <summary>The loading screen, made only when none was kept from the scene before, so that it starts first.</summary>
    static void LoadingCanvas()
    {
        // Find sees only objects active in the hierarchy, so an active LoadingCanvas kept through
        // the load is reused; otherwise a new one is built.
        if (GameObject.Find("LoadingCanvas") == null)
        {
            GameObject canvas = Obj("LoadingCanvas");
            Label("tips_title_text", canvas);
            Label("tips_text", canvas);
            Label("load_text", canvas, "Now Loading");
            // Loading is added after its three labels so that its Awake can Find them. Because
            // each scene that calls LoadingCanvas calls it first, this script comes earlier in
            // Engine's script list than that scene's scripts and so gets Start before them in the
            // frame.
            canvas.AddComponent<Loading>();
        }
    }

    /// <summary>move_menu: the title's start button, and elsewhere the way back to the menu.</summary>
    static void Back(string name)
    {
        // This NowLoading is a root and inactive, so Find won't return it; the move_menu receives
        // it through its field instead.
        GameObject nowLoading = Obj("NowLoading", null, false);
        Obj(name).AddComponent<move_menu>().NowLoading = nowLoading;
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        // The constructor registers the object with Engine, so it belongs to the scene from this
        // point.
        GameObject obj = new GameObject(name);
        // With a null parent the object stays a root, which the next LoadScene destroys unless it
        // is kept.
        obj.transform.parent = parent?.transform;
        // Find and Engine's Start and Update skip an inactive object and all of its children.
        obj.SetActive(active);
        return obj;
    }

    static Text Label(string name, GameObject parent = null, string text = "")
    {
        // The text starts empty unless one is given; for example, load_text starts as Now Loading.
        Text label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static void Sound(string name, GameObject parent = null)
    {
        // Playing it prints "sound: " and this object's name, which is how the example and the
        // tests observe sounds.
        Obj(name, parent).AddComponent<AudioSource>();
    }
}
