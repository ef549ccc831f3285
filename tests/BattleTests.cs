/*
 * Plays battles in the stage scene by calling stage_data's button methods directly, runs game time
 * with Engine.Run, and checks labels, shown objects, sounds and saved keys. Battle sets up each
 * fight: it wipes the save, calls StartingSave, applies the test's keys and only then loads the
 * stage, so every test and retry starts from a known save. The engine and the save file are static
 * and shared, and effects land on timers, so each action must be followed by enough Run time
 * before its results are read. Tests whose outcome varies from run to run replay the battle up to
 * a limit.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BattleTests : Game
{
    /// <summary>
    /// The script is looked up on each access instead of being stored, since each Battle rebuilds
    /// the stage scene.
    /// </summary>
    static stage_data Stage => Script<stage_data>();

    /// <summary>Starts the battle of that stage on a new starting save changed by the given keys.</summary>
    static void Battle(int stage, params (string key, object value)[] save)
    {
        // Clearing the save file keeps keys from an earlier test or attempt from leaking in.
        PlayerPrefs.DeleteAll();
        StartingSave();
        foreach (var (key, value) in save)
        {
            // The stored type matters: GetFloat reads 0 for a key saved as an int, and GetInt
            // reads 0 for one saved as a float, so HP must be passed as 100000f. A value that is
            // neither a float nor a boxed int throws at the cast.
            if (value is float f)
            {
                PlayerPrefs.SetFloat(key, f);
            }
            else
            {
                PlayerPrefs.SetInt(key, (int)value);
            }
        }
        // Every key is written before the scene loads, so the stage's scripts see the whole save
        // from Awake onward.
        PlayerPrefs.SetInt("use_stage", stage);
        Load("stage");
    }

    [Fact]
    public void A_battle_with_a_boss_is_won_and_rewarded()
    {
        // With A_base 200, one A_skill clears each enemy, so two turns reach the boss and win.
        Battle(1, ("A_base", 200));
        Assert.Equal("...行きます！", Text("message_text"));
        Assert.Equal("HP:220/220", Text("hp_text"));
        Assert.Equal("0/185", Text("sp_text"));
        Assert.Equal("50", Text("enemy_hp_text"));
        Assert.Equal(1f, GameObject.Find("BGM1").GetComponent<AudioSource>().volume);
        Assert.True(Shown("BG_stage1") && Shown("enemy_image1"));
        Assert.False(Shown("BG_stage2") || Shown("enemy_boss_image1") || Shown("command_panel"));

        Stage.Next_button();
        Assert.True(Shown("command_panel"));
        Stage.Atk_button();
        Assert.Equal("威力:35\n消費:9", Text("a_info_text"));
        // The skill costs 9 MP, so 220 falls to 211, as the info label's second line shows.
        Stage.A_skill();
        Assert.Equal("MP:211/220", Text("mp_text"));
        Engine.Run(2f);

        Assert.False(Shown("enemy_image1"));
        Assert.True(Shown("enemy_boss_image1") && Shown("next_panel"));
        Assert.Equal("さて、あなたが\nリーダーかしら？\n勝たせてもらいます！", Text("message_text"));
        Assert.Equal("80", Text("enemy_hp_text"));
        Assert.Equal(45, PlayerPrefs.GetInt("e_A"));

        Stage.Next_button();
        Stage.Atk_button();
        Stage.A_skill();
        Engine.Run(2f);
        Assert.Equal("お仕事完遂です。", Text("message_text"));
        Assert.True(PlayerPrefs.GetFloat("overkill") > 0);

        Assert.Contains("sound: SE_win", Sounds(Stage.Next_button));
        Assert.True(Shown("victory_panel"));
        // 6.9 s is 414 frames and 0.2 s is 12 more, so the move to result lands between 6.9 s and
        // 7.1 s after the last Next_button; the scene change takes effect at the end of a frame.
        Engine.Run(6.9f);
        Assert.Equal("stage", Engine.scene);
        Engine.Run(0.2f);
        Assert.Equal("result", Engine.scene);
        Assert.Equal(2, PlayerPrefs.GetInt("scenario"));
    }

    /// <summary>
    /// By these rows, S_base 1 ties stage 1's enemy and the enemy goes first, 2 puts the player
    /// first, and P1 puts the player first even at 0 and shows passive_text.
    /// </summary>
    [Theory]
    [InlineData(0, 1, false)]
    [InlineData(0, 2, true)]
    [InlineData(1, 0, true)]
    public void The_faster_side_or_P1_acts_first_and_a_tie_goes_to_the_enemy(int p1, int speed, bool playerFirst)
    {
        Battle(1, ("P1", p1), ("S_base", speed));

        Stage.Next_button();

        Assert.Equal(playerFirst, Shown("command_panel"));
        Assert.Equal(!playerFirst, Shown("skill_name_text"));
        Assert.Equal(p1 == 1, Shown("passive_text"));
    }

    /// <summary>
    /// Stage 3's enemy starts at 100 HP, so the damage is 100 minus e_H, and each row allows a
    /// 10-wide range. SP_cost 0 lets SP_skill fire with an empty gauge.
    /// </summary>
    [Theory]
    [InlineData("A_skill", 1, 10, 20)]
    [InlineData("C_skill", 1, 35, 45)]
    [InlineData("SP_skill", 1, 60, 70)]
    [InlineData("SP_skill", 2, 95, 105)]
    [InlineData("SP_skill", 3, 115, 125)]
    public void Each_skill_deals_its_power_plus_the_base_stat_less_the_enemy_s_defence(string skill, int sp_atk, int min, int max)
    {
        Battle(3, ("A_base", 10), ("C_base", 20), ("SP_atk", sp_atk), ("SP_cost", 0));
        Stage.Next_button();
        Stage.Atk_button();

        typeof(stage_data).GetMethod(skill).Invoke(Stage, null);
        Engine.Run(1f);

        int dealt = 100 - PlayerPrefs.GetInt("e_H");
        Assert.InRange(dealt, min, max);
        Assert.Equal(dealt.ToString(), Text("damage_text"));
        // The gauge starts empty and fills by the damage dealt, so now_sp equals the damage.
        Assert.Equal(dealt, PlayerPrefs.GetInt("now_sp"));
        // From 220 MP, A_skill costs 9 and C_skill costs 5, while the SP skills leave MP
        // untouched.
        Assert.Equal(skill == "C_skill" ? 215f : skill == "A_skill" ? 211f : 220f, PlayerPrefs.GetFloat("now_mp"));
    }

    [Fact]
    public void Damage_below_the_defence_is_0_and_P3_doubles_it_with_a_full_gauge()
    {
        Battle(3, ("A", 0));
        Stage.Next_button();
        Stage.A_skill();
        Engine.Run(1f);
        Assert.Equal(100, PlayerPrefs.GetInt("e_H"));
        Assert.Equal("0", Text("damage_text"));

        // A second Battle resets the save, so this run starts fresh; P3's doubling makes the
        // damage even.
        Battle(3, ("A_base", 10), ("P3", 1), ("SP_cost", 0));
        Stage.Next_button();
        Stage.A_skill();
        Engine.Run(1f);
        int dealt = 100 - PlayerPrefs.GetInt("e_H");
        Assert.InRange(dealt, 20, 40);
        Assert.Equal(0, dealt % 2);
        Assert.Equal("過剰過重", Text("passive_text"));
    }

    [Fact]
    public void The_SP_skill_waits_for_a_full_gauge_and_spends_it()
    {
        Battle(1, ("SP_cost", 45));
        Stage.Next_button();
        Stage.Atk_button();
        // With SP_cost 45 and an empty gauge, pressing SP leaves the skill panel open and spends
        // nothing.
        Stage.SP_skill();
        Assert.True(Shown("skill_panel"));

        Stage.A_skill();
        Engine.Run(3f);
        int gauge = PlayerPrefs.GetInt("now_sp");
        Assert.InRange(gauge, 45, 65);
        // Color is a struct, so Assert.Equal compares its four fields; sp_text turns red once the
        // gauge has reached the cost.
        Assert.Equal(new Color(1, 0, 0), GameObject.Find("sp_text").GetComponent<UnityEngine.UI.Text>().color);

        Stage.Atk_button();
        Stage.SP_skill();
        Assert.Equal(gauge - 45, PlayerPrefs.GetInt("now_sp"));
        Assert.Equal("ジェットスティング", Text("sp_name_text"));
    }

    /// <summary>
    /// Each row gives one item of its kind; for example, Hs_item raises now_hp from 220 to 620 and
    /// sets ItemPena to 40.
    /// </summary>
    [Theory]
    [InlineData("H_item", "h_item", "now_hp", 200, 20)]
    [InlineData("M_item", "m_item", "now_mp", 200, 20)]
    [InlineData("Hs_item", "hs_item", "now_hp", 400, 40)]
    [InlineData("Ms_item", "ms_item", "now_mp", 400, 40)]
    [InlineData("Hh_item", "hh_item", "now_hp", 600, 100)]
    [InlineData("Mh_item", "mh_item", "now_mp", 600, 100)]
    public void Each_item_heals_adds_its_penalty_and_ends_the_turn(string button, string key, string healed, int amount, float penalty)
    {
        Battle(1, (key, 1));
        Stage.Next_button();
        Stage.Item_button();
        Assert.True(Shown("item_panel"));

        typeof(stage_data).GetMethod(button).Invoke(Stage, null);

        Assert.Equal(220f + amount, PlayerPrefs.GetFloat(healed));
        Assert.Equal(penalty, PlayerPrefs.GetFloat("ItemPena"));
        Assert.Equal(0, PlayerPrefs.GetInt(key));
        Assert.False(Shown("item_panel"));
        // Running one second lets the enemy take its turn, which shows the item ended the player's
        // turn.
        Engine.Run(1f);
        Assert.Equal("たいあたり", Text("skill_name_text"));

        // With the count now 0, a second press changes nothing, so the penalty stays the same.
        typeof(stage_data).GetMethod(button).Invoke(Stage, null);
        Assert.Equal(penalty, PlayerPrefs.GetFloat("ItemPena"));
    }

    [Fact]
    public void Stage_5_s_enemy_uses_three_moves()
    {
        // HP 100000f, saved as a float, keeps the player alive through 40 turns, and S_base 100
        // puts the player first.
        Battle(5, ("A", 0), ("A_cost", 0), ("S_base", 100), ("HP", 100000f));
        Stage.Next_button();
        HashSet<string> seen = new HashSet<string>();
        for (int turn = 0; turn < 40; turn++)
        {
            Stage.A_skill();
            Engine.Run(2f);
            // The first 2 s reach the enemy's move name, and the next 2 s let its hit land so the
            // HP lost can be measured.
            string move = Shown("sp_name_text") ? Text("sp_name_text") : Text("skill_name_text");
            float hp = PlayerPrefs.GetFloat("now_hp");
            int sp = PlayerPrefs.GetInt("now_sp");
            int enemy = PlayerPrefs.GetInt("e_H");
            Engine.Run(2f);
            int taken = (int)(hp - PlayerPrefs.GetFloat("now_hp"));
            seen.Add(move);
            switch (move)
            {
                case "シールエッジ":
                    Assert.InRange(taken, 30, 40);
                    Assert.Equal(sp - 2 * taken, PlayerPrefs.GetInt("now_sp"));
                    break;
                case "アイスドレイン":
                    Assert.InRange(taken, 75, 85);
                    Assert.Equal(enemy + taken, PlayerPrefs.GetInt("e_H"));
                    break;
                default:
                    Assert.Equal("呪いの刃", move);
                    Assert.InRange(taken, 175, 185);
                    break;
            }
        }
        // All three moves must appear within the 40 turns, and any other name fails in the default
        // case.
        Assert.Equal(3, seen.Count);
    }

    [Fact]
    public void P2_s_barrier_takes_50_off_a_hit_while_MP_is_high()
    {
        Battle(1, ("P2", 1), ("S_base", 0));
        Stage.Next_button();
        Engine.Run(1f);

        Assert.Equal(220f, PlayerPrefs.GetFloat("now_hp"));
        Assert.Equal("魔法障壁", Text("passive_text"));
    }

    [Fact]
    public void P5_reflects_the_hit_but_leaves_the_enemy_1_HP()
    {
        // The outcome differs between runs, so the battle is replayed until the passive fires;
        // attempts 0 to 40 allow 41 tries before the test fails.
        for (int attempt = 0; ; attempt++)
        {
            Battle(1, ("A", 40), ("P5", 1), ("S_base", 50));
            Stage.Next_button();
            Stage.A_skill();
            Engine.Run(3f);
            if (PlayerPrefs.GetFloat("now_hp") == 220f)
            {
                Assert.Equal(1, PlayerPrefs.GetInt("e_H"));
                Assert.Equal("鏡舞踏", Text("passive_text"));
                break;
            }
            Assert.True(attempt < 40);
        }
    }

    [Fact]
    public void P4_s_guts_may_save_a_lethal_hit_else_it_is_game_over()
    {
        for (int attempt = 0; ; attempt++)
        {
            // HP 1f makes any hit lethal, so the run ends either in guts at 1 HP or in the
            // gameover scene.
            Battle(1, ("P4", 1), ("S_base", 100), ("HP", 1f));
            Stage.Next_button();
            Stage.A_skill();
            Engine.Run(4f);
            if (Engine.scene == "stage")
            {
                Assert.Equal(1f, PlayerPrefs.GetFloat("now_hp"));
                Assert.Equal("根性", Text("passive_text"));
                break;
            }
            Assert.Equal("gameover", Engine.scene);
            Assert.True(attempt < 40);
        }
    }

    [Fact]
    public void MP_spent_below_0_is_game_over()
    {
        // A_cost 300 is more than the 220 MP, so the first A_skill takes MP below 0.
        Battle(1, ("A_cost", 300));
        Stage.Next_button();
        Stage.A_skill();
        Engine.Run(0.8f);

        Assert.Equal("gameover", Engine.scene);
        // Building the scene only runs Awake, so one frame is run to give its scripts Start before
        // the text is read.
        Engine.Frame();
        Assert.Equal("MPがなくなった", Text("gameover_text"));
    }

    [Fact]
    public void Only_the_first_clear_moves_the_story_on()
    {
        // With scenario already at 3, clearing stage 1 leaves it at 3, whereas the first test's
        // clear set it to 2.
        Battle(1, ("A_base", 200), ("scenario", 3));
        Stage.Next_button();
        Stage.A_skill();
        Engine.Run(2f);
        Stage.Next_button();
        Stage.A_skill();
        Engine.Run(2f);
        Stage.Next_button();
        Engine.Run(7f);

        Assert.Equal("result", Engine.scene);
        Assert.Equal(3, PlayerPrefs.GetInt("scenario"));
    }

    [Fact]
    public void The_first_clear_of_stage_5_goes_to_the_last_story()
    {
        Battle(5, ("A_base", 1000), ("S_base", 100), ("scenario", 5), ("HP", 100000f));
        Stage.Next_button();
        // Turns repeat until the next panel shows, which marks the enemy's defeat, for at most 40
        // turns.
        for (int turn = 0; !Shown("next_panel"); turn++)
        {
            Assert.True(turn < 40);
            Stage.A_skill();
            Engine.Run(4f);
        }

        Stage.Next_button();
        Engine.Run(7f);

        Assert.Equal("message", Engine.scene);
        Assert.Equal(6, PlayerPrefs.GetInt("use_stage"));
        Assert.Equal(6, PlayerPrefs.GetInt("scenario"));
        Assert.Equal(1200, PlayerPrefs.GetInt("get_exp"));
    }
}
