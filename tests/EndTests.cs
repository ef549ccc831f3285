/*
 * Checks the result screen, which grades a battle's HP and MP left, item use and overkill into
 * ranks, sums them into a score and a total rank, and pays EXP and gold into the save. It also
 * checks the game over and ending screens. Each test writes the save keys a screen reads before
 * Load runs its first frame, then reads texts and keys back.
 */
using UnityEngine;
using Xunit;

/// <summary>The result, game over and ending screens.</summary>
public class EndTests : Game
{
    /// <summary>Loads the result of a battle of stage 1 that earned 60 EXP and 30 gold, with HP and MP 220.</summary>
    static void Result(float now_hp, float now_mp, float itemPena, float overkill)
    {
        // use_stage picks the stage whose score_N and rank_N records the result writes.
        PlayerPrefs.SetInt("use_stage", 1);
        PlayerPrefs.SetInt("get_exp", 60);
        PlayerPrefs.SetInt("get_gold", 30);
        PlayerPrefs.SetFloat("HP", 220f);
        PlayerPrefs.SetFloat("MP", 220f);
        PlayerPrefs.SetFloat("now_hp", now_hp);
        PlayerPrefs.SetFloat("now_mp", now_mp);
        PlayerPrefs.SetFloat("ItemPena", itemPena);
        PlayerPrefs.SetFloat("overkill", overkill);
        Load("result");
    }

    [Fact]
    public void The_result_ranks_the_battle_and_adds_the_rewards_to_the_save()
    {
        PlayerPrefs.SetInt("gold", 100);
        PlayerPrefs.SetInt("exp", 5);
        // Now HP of 110 out of 220 shows 50%, item penalty 0 shows 100%, and overkill 75 shows
        // 50%; these grade B, S, S, B for a score of 300.
        Result(110f, 220f, 0f, 75f);

        Assert.Equal("60EXP", Text("exp_text"));
        Assert.Equal("30G", Text("gold_text"));
        Assert.Equal("50%", Text("hp_text"));
        Assert.Equal("100%", Text("mp_text"));
        Assert.Equal("100%", Text("item_text"));
        Assert.Equal("50%", Text("overkill_text"));
        Assert.Equal("B S S B", Text("hp_rank") + " " + Text("mp_rank") + " " + Text("item_rank") + " " + Text("overkill_rank"));
        Assert.Equal("300", Text("score_text"));
        Assert.Equal("A", Text("total_rank"));
        Assert.Equal("EXP×1.3", Text("multiplier_text"));
        // (60 + 80 + 200 + 200 + 80) × 1.3 EXP and 30 + 30 + 100 + 100 + 30 gold.
        Assert.Equal("806EXP", Text("total_exp_text"));
        Assert.Equal("290Gold", Text("total_gold_text"));
        // The save adds the totals to what it held: 5 + 806 = 811 EXP and 100 + 290 = 390 gold.
        Assert.Equal(811, PlayerPrefs.GetInt("exp"));
        Assert.Equal(390, PlayerPrefs.GetInt("gold"));
        Assert.Equal(300, PlayerPrefs.GetInt("score_1"));
        Assert.Equal("A", PlayerPrefs.GetString("rank_1"));
    }

    [Theory]
    [InlineData(450f, "SS", 100, "987EXP")]
    [InlineData(150f, "S", 100, "286EXP")]
    [InlineData(120f, "A", 60, "180EXP")]
    [InlineData(75f, "B", 30, "140EXP")]
    [InlineData(30f, "C", 10, "100EXP")]
    [InlineData(0f, "D", 0, "60EXP")]
    [InlineData(-60f, "F", 0, "-440EXP")]
    public void Each_rank_band_adds_its_EXP_and_gold(float overkill, string rank, int gold, string exp)
    {
        Result(0f, 0f, 100f, overkill);

        // Bands fall as overkill drops: 450 gives SS, 150 S, 120 A, 75 B, 30 C and 0 D. A negative
        // value gives F, which takes EXP away: -60 ends at -440EXP, 500 below the base 60.
        Assert.Equal(rank, Text("overkill_rank"));
        Assert.Equal("D D D", Text("hp_rank") + " " + Text("mp_rank") + " " + Text("item_rank"));
        // 60 EXP plus the band's, times the total's multiplier: 1.3 for SS, 1.1 for S, else 1.0.
        Assert.Equal(exp, Text("total_exp_text"));
        // An empty save holds only the 30 gold earned plus the band's gold, so the three D ranks
        // add no gold.
        Assert.Equal(30 + gold, PlayerPrefs.GetInt("gold"));
    }

    /// <summary>
    /// Each row starts from an empty save, so the saved exp is the total EXP. Four S grades give
    /// 400 and ×2.0, so (60 + 800) × 2 = 1720. The 450 overkill row is held at 375 with S and ×1.5.
    /// Full item use alone gives 100 and C, and a 50 item penalty gives 50 and D.
    /// </summary>
    [Theory]
    [InlineData(220f, 220f, 0f, 150f, "400", "SS", "EXP×2.0", 1720)]
    [InlineData(220f, 220f, 20f, 450f, "375", "S", "EXP×1.5", 1920)]
    [InlineData(0f, 0f, 0f, 0f, "100", "C", "EXP×1.1", 286)]
    [InlineData(0f, 0f, 50f, 0f, "50", "D", "EXP×1.0", 140)]
    public void The_total_score_sets_the_rank_and_multiplier_and_is_capped_at_375_after_items(float now_hp, float now_mp, float itemPena, float overkill, string score, string rank, string multiplier, int exp)
    {
        Result(now_hp, now_mp, itemPena, overkill);

        Assert.Equal(score, Text("score_text"));
        Assert.Equal(rank, Text("total_rank"));
        Assert.Equal(multiplier, Text("multiplier_text"));
        Assert.Equal(exp, PlayerPrefs.GetInt("exp"));
    }

    [Fact]
    public void The_best_score_is_kept_unless_beaten()
    {
        // A stored 350 and S beat this run's 300, so both are kept.
        PlayerPrefs.SetInt("score_1", 350);
        PlayerPrefs.SetString("rank_1", "S");
        Result(110f, 220f, 0f, 75f);
        Assert.Equal(350, PlayerPrefs.GetInt("score_1"));
        Assert.Equal("S", PlayerPrefs.GetString("rank_1"));

        Result(220f, 220f, 0f, 150f);
        Assert.Equal(400, PlayerPrefs.GetInt("score_1"));
        Assert.Equal("SS", PlayerPrefs.GetString("rank_1"));
    }

    /// <summary>
    /// HP is checked first, and only a value below 0 counts as run out; both at 0 show the plain
    /// text.
    /// </summary>
    [Theory]
    [InlineData(-1f, -1f, "HPがなくなった")]
    [InlineData(0f, -1f, "MPがなくなった")]
    [InlineData(0f, 0f, "GAME OVER")]
    public void Game_over_tells_what_ran_out(float now_hp, float now_mp, string text)
    {
        PlayerPrefs.SetFloat("now_hp", now_hp);
        PlayerPrefs.SetFloat("now_mp", now_mp);

        Load("gameover");

        Assert.Equal(text, Text("gameover_text"));
    }

    [Fact]
    public void The_ending_shows_its_pages_then_the_result_of_the_last_stage()
    {
        // Scenario 6 marks the first clear of the last stage.
        PlayerPrefs.SetInt("scenario", 6);
        Load("ending");
        Assert.Equal("Touch Start", Text("load_text"));
        Assert.True(Shown("page1"));
        Assert.False(Shown("page2") || Shown("NowLoading"));

        ending_data ending = Script<ending_data>();
        for (int page = 2; page <= 4; page++)
        {
            ending.Next();
            Assert.False(Shown("page" + (page - 1)));
            Assert.True(Shown("page" + page));
        }
        // A Next on page 4 shows the loading cover, and the scene changes on the following frame.
        ending.Next();
        Assert.True(Shown("NowLoading"));
        Engine.Frame();

        Assert.Equal("result", Engine.scene);
        // The first clear raises scenario to 7 and sets use_stage to 5 for the result screen.
        Assert.Equal(7, PlayerPrefs.GetInt("scenario"));
        Assert.Equal(5, PlayerPrefs.GetInt("use_stage"));
    }

    [Fact]
    public void A_replayed_ending_goes_back_to_the_menu()
    {
        // Scenario 7 means the ending was already passed; four Nexts run pages 2 to 4 and the
        // finish, and the menu opens with scenario unchanged.
        PlayerPrefs.SetInt("scenario", 7);
        Load("ending");
        ending_data ending = Script<ending_data>();

        for (int page = 1; page <= 4; page++)
        {
            ending.Next();
        }
        Engine.Frame();

        Assert.Equal("menu", Engine.scene);
        Assert.Equal(7, PlayerPrefs.GetInt("scenario"));
    }
}
