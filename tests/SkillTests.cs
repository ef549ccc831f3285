/*
 * Checks the skill screen, where the player picks one attack, magic and special skill from lists
 * that grow with level. Each pick writes power, cost and name to the save under its kind's keys
 * and updates the shown name and info at once. Special skills also set SP_atk. Each kind's buttons
 * sit on their own script.
 */
using UnityEngine;
using Xunit;

public class SkillTests : Game
{
    [Fact]
    public void The_skill_screen_shows_the_chosen_skills_and_the_level_s_entries()
    {
        StartingSave();
        // At Lv 5 each list shows two entries: the second unlocks at 4, and the third is not yet
        // reached.
        PlayerPrefs.SetInt("Lv", 5);
        Load("skill");
        Assert.Equal("LV.5\n物理攻撃力:0\n魔法攻撃力:0\n　　先制力:10", Text("Lv_text"));
        Assert.Equal("スティング", Text("A_skill_name"));
        Assert.Equal("威力:35\n消費:9", Text("A_info"));
        Assert.Equal("威力:25\n消費:5", Text("C_info"));
        Assert.Equal("威力:85 消費:185", Text("SP_info"));
        Assert.False(Shown("A_view"));

        skill_data skill = Script<skill_data>();
        skill.A_skill_button();
        skill.C_skill_button();
        skill.SP_skill_button();
        Assert.True(Shown("close_button"));
        Assert.True(Shown("A2_skill"));
        Assert.False(Shown("A3_skill"));
        Assert.True(Shown("C2_skill"));
        Assert.False(Shown("SP3_skill"));
        skill.Close_button();
        Assert.False(Shown("A_view") || Shown("C_view") || Shown("SP_view") || Shown("close_button"));
    }

    /// <summary>
    /// Besides the first entry, entries unlock at levels 4, 6 and 9, so 3 shows one, 4 two, 8 three
    /// and 9 all four.
    /// </summary>
    [Theory]
    [InlineData(3, 1)]
    [InlineData(4, 2)]
    [InlineData(8, 3)]
    [InlineData(9, 4)]
    public void The_level_unlocks_one_to_four_entries(int lv, int entries)
    {
        PlayerPrefs.SetInt("Lv", lv);
        Load("skill");
        Script<skill_data>().A_skill_button();

        for (int i = 1; i <= 4; i++)
        {
            Assert.Equal(i <= entries, Shown("A" + i + "_skill"));
        }
    }

    [Theory]
    [InlineData("A1_skill", "A", "スティング", 35, 9)]
    [InlineData("A2_skill", "A", "クロススライス", 80, 40)]
    [InlineData("A3_skill", "A", "ローズブレイカー", 60, 50)]
    [InlineData("A4_skill", "A", "ゴールドスティング", 100, 70)]
    [InlineData("C1_skill", "C", "ブルースパーク", 25, 5)]
    [InlineData("C2_skill", "C", "サンダーショット", 55, 25)]
    [InlineData("C3_skill", "C", "ボルティックソード", 80, 55)]
    [InlineData("C4_skill", "C", "ドラゴンシュート", 200, 180)]
    [InlineData("SP1_skill", "SP", "ジェットスティング", 85, 185, 1)]
    [InlineData("SP2_skill", "SP", "セイクリッドフォース", 200, 400, 2)]
    [InlineData("SP3_skill", "SP", "ドレインアーツ", 150, 440, 1)]
    [InlineData("SP4_skill", "SP", "流星突", 250, 400, 3)]
    public void Each_skill_button_saves_and_shows_its_skill(string button, string kind, string name, int power, int cost, int sp_atk = 0)
    {
        Load("skill");
        Component script = kind == "A" ? Script<A_skill_data>() : kind == "C" ? Script<C_skill_data>() : Script<SP_skill_data>();

        script.GetType().GetMethod(button).Invoke(script, null);

        Assert.Equal(power, PlayerPrefs.GetInt(kind));
        Assert.Equal(cost, PlayerPrefs.GetInt(kind + "_cost"));
        Assert.Equal(name, PlayerPrefs.GetString(kind + "_skil_name"));
        // On an empty save SP_atk stays 0 unless a special skill sets it.
        Assert.Equal(sp_atk, PlayerPrefs.GetInt("SP_atk"));
        Assert.Equal(name, Text(kind + "_skill_name"));
        // Special info keeps power and cost on one line; the others use two.
        Assert.Equal("威力:" + power + (kind == "SP" ? " " : "\n") + "消費:" + cost, Text(kind + "_info"));
    }
}
