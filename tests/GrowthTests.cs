/*
 * Checks the growth screen, where gold turns into EXP and EXP buys levels, stat raises and
 * passives, each written back to the save. Tests seed the save, load the screen and call its
 * handlers directly, some by name through reflection. A refused purchase shows as a printed SE_no
 * sound with EXP left unchanged.
 */
using UnityEngine;
using Xunit;

public class GrowthTests : Game
{
    [Fact]
    public void Get_exp_spends_the_gold_and_adds_twice_it_to_the_exp()
    {
        PlayerPrefs.SetInt("gold", 150);
        PlayerPrefs.SetInt("exp", 20);
        Load("exp");

        // All 150 gold is spent and doubled: 20 + 300 = 320 EXP.
        Script<_get_button>().Get_exp();

        Assert.Equal(0, PlayerPrefs.GetInt("gold"));
        Assert.Equal(320, PlayerPrefs.GetInt("exp"));
    }

    [Fact]
    public void A_level_costs_lv_times_50_plus_50_and_raises_hp_and_mp()
    {
        // The starting save puts Lv at 1 and HP and MP at 220, which the price and stats below
        // start from.
        StartingSave();
        PlayerPrefs.SetInt("exp", 120);
        Load("exp");
        exp_data growth = Script<exp_data>();
        Assert.False(Shown("Lv_view") || Shown("exp_text") || Shown("close_button"));
        // Level 1 costs 1 × 50 + 50 = 100 EXP.
        Assert.Equal("EXP -100", Text("Lvup_text"));
        Assert.Equal("次のスキル習得レベル→Lv.4", Text("next_get_skill"));

        growth.Lv_button();
        Assert.True(Shown("Lv_view") && Shown("close_button"));
        Assert.Equal("120EXP", Text("exp_text"));
        // With 120 EXP the level is bought, leaving 20. HP and MP rise by 15, and level 2 costs 2
        // × 50 + 50 = 150.
        growth.lv_up_do();

        Assert.Equal(2, PlayerPrefs.GetInt("Lv"));
        Assert.Equal(20, PlayerPrefs.GetInt("exp"));
        Assert.Equal("LV.2\nHP:235\nMP:235", Text("Lv_text"));
        Assert.Equal("EXP -150", Text("Lvup_text"));
        Assert.Equal("20EXP", Text("exp_text"));

        // 20 EXP is short of 150, so the level is refused and nothing changes.
        Assert.Contains("sound: SE_no", Sounds(growth.lv_up_do));
        Assert.Equal(2, PlayerPrefs.GetInt("Lv"));
        Assert.Equal(20, PlayerPrefs.GetInt("exp"));

        growth.Close_button();
        Assert.False(Shown("Lv_view") || Shown("exp_text") || Shown("close_button"));
    }

    [Fact]
    public void The_next_skill_level_follows_the_level()
    {
        PlayerPrefs.SetInt("Lv", 3);
        PlayerPrefs.SetInt("exp", 1000);
        Load("exp");
        // lv_up_do reads Lv from the save at each call: 3 becomes 4 with the next skill at 6, and
        // later 8 becomes 9, where none remain.
        Script<exp_data>().lv_up_do();
        Assert.Equal("次のスキル習得レベル→Lv.6", Text("next_get_skill"));

        PlayerPrefs.SetInt("Lv", 8);
        Script<exp_data>().lv_up_do();
        Assert.Equal("スキル全て習得済み", Text("next_get_skill"));
    }

    [Theory]
    [InlineData("HP_up_do", "HPup_count", "HPup_text", 10)]
    [InlineData("MP_up_do", "MPup_count", "MPup_text", 10)]
    [InlineData("A_up_do", "Aup_count", "Aup_text", 10)]
    [InlineData("B_up_do", "Bup_count", "Bup_text", 10)]
    [InlineData("C_up_do", "Cup_count", "Cup_text", 10)]
    [InlineData("D_up_do", "Dup_count", "Dup_text", 10)]
    [InlineData("S_up_do", "Sup_count", "Sup_text", 100)]
    public void Each_raise_costs_its_price_and_the_label_shows_the_next(string button, string count, string label, int price)
    {
        StartingSave();
        PlayerPrefs.SetInt(count, 4);
        PlayerPrefs.SetInt("exp", 200);
        Load("exp");
        exp_data growth = Script<exp_data>();
        growth.Base_button();
        // A raise costs its price plus a tenth of the price per earlier raise; with 4 done, 10 + 4
        // = 14, or 100 + 40 = 140 for S.
        int cost = button == "S_up_do" ? 140 : 14;
        Assert.Equal("EXP -" + cost, Text(label));

        typeof(exp_data).GetMethod(button).Invoke(growth, null);

        Assert.Equal(200 - cost, PlayerPrefs.GetInt("exp"));
        Assert.Equal(5, PlayerPrefs.GetInt(count));
        // The fifth raise moves the next price up by another tenth, to 15 or 150.
        Assert.Equal("EXP -" + (cost + price / 10), Text(label));
        // HP and MP rise by 3 per raise; B and D rise by 2, and A, C and S by 1.
        Assert.Equal(button switch
        {
            "HP_up_do" => "LV.1\nHP:223\nMP:220",
            "MP_up_do" => "LV.1\nHP:220\nMP:223",
            _ => "LV.1\nHP:220\nMP:220",
        }, Text("Lv_text"));
        Assert.Equal(button switch
        {
            "A_up_do" => "物理攻撃力:1\n物理防御力:0\n魔法攻撃力:0\n魔法防御力:0\n　　先制力10",
            "B_up_do" => "物理攻撃力:0\n物理防御力:2\n魔法攻撃力:0\n魔法防御力:0\n　　先制力10",
            "C_up_do" => "物理攻撃力:0\n物理防御力:0\n魔法攻撃力:1\n魔法防御力:0\n　　先制力10",
            "D_up_do" => "物理攻撃力:0\n物理防御力:0\n魔法攻撃力:0\n魔法防御力:2\n　　先制力10",
            "S_up_do" => "物理攻撃力:0\n物理防御力:0\n魔法攻撃力:0\n魔法防御力:0\n　　先制力11",
            _ => "物理攻撃力:0\n物理防御力:0\n魔法攻撃力:0\n魔法防御力:0\n　　先制力10",
        }, Text("abcds_text"));

        // EXP equal to the old price is below the new one, so this raise is refused.
        PlayerPrefs.SetInt("exp", cost);
        Assert.Contains("sound: SE_no", Sounds(() => typeof(exp_data).GetMethod(button).Invoke(growth, null)));
        Assert.Equal(cost, PlayerPrefs.GetInt("exp"));
    }

    [Theory]
    [InlineData("P1_do", "P1", 400)]
    [InlineData("P2_do", "P2", 700)]
    [InlineData("P3_do", "P3", 1500)]
    [InlineData("P4_do", "P4", 600)]
    [InlineData("P5_do", "P5", 800)]
    public void Each_passive_is_bought_once(string button, string key, int price)
    {
        PlayerPrefs.SetInt("exp", price - 1);
        Load("exp");
        exp_data growth = Script<exp_data>();
        growth.P_button();
        Assert.Contains("sound: SE_no", Sounds(() => typeof(exp_data).GetMethod(button).Invoke(growth, null)));
        Assert.Equal(0, PlayerPrefs.GetInt(key));

        PlayerPrefs.SetInt("exp", price * 2);
        typeof(exp_data).GetMethod(button).Invoke(growth, null);
        Assert.Equal(1, PlayerPrefs.GetInt(key));
        Assert.Equal(price, PlayerPrefs.GetInt("exp"));
        Assert.Equal("取得済み", Text(key + "_text"));

        // An owned passive is refused again, even with EXP equal to its price.
        Assert.Contains("sound: SE_no", Sounds(() => typeof(exp_data).GetMethod(button).Invoke(growth, null)));
        Assert.Equal(price, PlayerPrefs.GetInt("exp"));
    }
}
