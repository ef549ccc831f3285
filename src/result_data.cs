/*
 * Scores a finished stage and pays out its rewards through PlayerPrefs. Start reads remaining HP
 * and MP, an item penalty and an overkill value, turns each into a percentage, and sums them into
 * a total score. Each of the four ratios then goes through rank_get, which adds bonus EXP and Gold
 * to get_exp and get_gold. The total goes through rank_get2, which multiplies get_exp. Only then
 * are the results added to the saved gold and exp and the stage's best score updated.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class result_data : MonoBehaviour
{

    /// <summary>
    /// Child i of text_parent goes into slot i; slots 0 to 14 are all written, so text_parent needs
    /// at least 15 Text children in that order.
    /// </summary>
    Text[] text_ui = new Text[15]; //テキストUIを格納
    /// <summary>
    /// Set by rank_get2 and saved by score_set, so rank_get2 must run first.
    /// </summary>
    string total_rank = "F";//スコアの得意度を格納するための変数。

    // Use this for initialization
    void Start()
    {
        GameObject parentsObj = GameObject.Find("text_parent");//親obj。

        for (int i = 0; i < (parentsObj.transform.childCount); i++)
        {
            text_ui[i] = parentsObj.transform.GetChild(i).GetComponent<Text>();
        }

        int get_exp = PlayerPrefs.GetInt("get_exp");//獲得したEXPを宣言。
        int get_gold = PlayerPrefs.GetInt("get_gold");//獲得したGoldを宣言。
        // Example: now_hp 110 against HP 220 gives 0.5, which shows as 50% and ranks B.
        float hp_ratio = PlayerPrefs.GetFloat("now_hp") / PlayerPrefs.GetFloat("HP");//最大HPで残りHPを割ることによって0.0～1.0のHP残量決定
        int hp_percent = (int)(hp_ratio * 100);//0.0～1.0のフローを0.0～100.0に計算し直して、intにキャスト。
        float mp_ratio = PlayerPrefs.GetFloat("now_mp") / PlayerPrefs.GetFloat("MP");//最大MPで残りMPを割ることによって0.0～1.0のMP残量決定
        int mp_percent = (int)(mp_ratio * 100);//0.0～1.0のフローを0.0～100.0に計算し直して、intにキャスト。

        //こっからアイテム&サバイブ補正(ここから)
        float item_pena = (PlayerPrefs.GetFloat("ItemPena") / 100) - 1;
        // Example: an ItemPena of 0 gives 1.0 and 100%, 50 gives 0.5 and 50%, and anything over
        // 100 goes negative.
        float item_ratio = item_pena * -1;//itempanaをー1倍してる。itempanaの数字が大きいほど防御できてないので-1倍してIntにキャスト。
        int item_percent = (int)(item_ratio * 100);//キャストしないと0.0～1.0のfloat表示になってしまう。
        // Example: an overkill of 75 gives 0.5 and 50%; values above 150 pass 1.0 and can reach S
        // or SS in rank_get.
        float overkill_ratio = PlayerPrefs.GetFloat("overkill") / 150;//サバイブポイント(整数)を150で変化して、0～1.0に正規化
        int overkill_percent = (int)(overkill_ratio * 100);//0～100に戻して小数切り捨て

        int total_score = hp_percent + mp_percent + item_percent + overkill_percent;//スコア加算。

        // With item_percent under 100 the total stops at 375, inside the S band of rank_get2, so
        // reaching SS at 400 needs an item_percent of 100 or more.
        if ((item_percent < 100) & (total_score > 375))//アイテム補正が100未満の場合
        {
            total_score = 375;//スコア375で固定する。
        }


        //テキストに値を入れる作業(それぞれ以後テキストの値が変更されなければ)固定
        text_ui[0].text = get_exp.ToString() + "EXP";//エクスペリエンスに加算するための数値
        text_ui[1].text = get_gold.ToString() + "G";//金に加算するための数値
        text_ui[2].text = hp_percent.ToString() + "%";//HPが半分以上でＳとかランクをつけるため
        text_ui[3].text = mp_percent.ToString() + "%";//MPが半分以上でＳとかランクをつけるため
        text_ui[4].text = item_percent.ToString() + "%";//アイテム補正
        text_ui[5].text = overkill_percent.ToString() + "%";//サバイブ補正
        text_ui[6].text = rank_get(hp_ratio);//ここのtextに「え」とか「ss」が入ります。
        text_ui[7].text = rank_get(mp_ratio);//ここのtextに「え」とか「ss」が入ります。
        text_ui[8].text = rank_get(item_ratio);//ここのtextに「え」とか「ss」が入ります。
        text_ui[9].text = rank_get(overkill_ratio);//ここのtextに「え」とか「ss」が入ります。
        // The total-rank multiplier is applied after all four additive bonuses. It also sets
        // total_rank, which score_set stores.
        text_ui[10].text = rank_get2(total_score);//ここのtextに「え」とか「ss」が入ります。
        text_ui[11].text = PlayerPrefs.GetInt("get_exp").ToString() + "EXP";//エクスペリエンスに加算するための数値
        text_ui[12].text = PlayerPrefs.GetInt("get_gold").ToString() + "Gold";//金に加算するための数値
        text_ui[14].text = total_score.ToString();//総合スコア






        //プレイヤープレフで加算。
        int gold = PlayerPrefs.GetInt("get_gold") + PlayerPrefs.GetInt("gold");
        PlayerPrefs.SetInt("gold", gold);

        int exp = PlayerPrefs.GetInt("get_exp") + PlayerPrefs.GetInt("exp");
        PlayerPrefs.SetInt("exp", exp);

        //シナリオでの自己ベストを上書きできるようにする関数(2扱い)
        score_set(PlayerPrefs.GetInt("use_stage"), total_score);
    }



    //得意度の判別。
    string rank_get(float x)
    {
        // Returned only when x matches no band, which happens for NaN, as when both the current
        // and maximum HP or MP read 0.
        string rank = "error";
        int get_gold = 0;
        int get_exp = 0;

        // Bands run from SS at 3 or more down to F below -0.3, and each one writes its EXP and
        // Gold bonus straight into get_exp and get_gold. Example: 0.5 lands in B and adds 80 EXP
        // and 30 Gold. D adds nothing, and F takes 500 EXP away without changing Gold.
        if (x >= 3)
        {
            get_exp = PlayerPrefs.GetInt("get_exp") + 700;
            get_gold = PlayerPrefs.GetInt("get_gold") + 100;
            PlayerPrefs.SetInt("get_exp", get_exp);
            PlayerPrefs.SetInt("get_gold", get_gold);
            rank = "SS";
        }
        else if (x < 3 && x >= 1)
        {
            get_exp = PlayerPrefs.GetInt("get_exp") + 200;
            get_gold = PlayerPrefs.GetInt("get_gold") + 100;
            PlayerPrefs.SetInt("get_exp", get_exp);
            PlayerPrefs.SetInt("get_gold", get_gold);
            rank = "S";
        }
        else if (x < 1 && x >= 0.8f)
        {
            get_exp = PlayerPrefs.GetInt("get_exp") + 120;
            get_gold = PlayerPrefs.GetInt("get_gold") + 60;
            PlayerPrefs.SetInt("get_exp", get_exp);
            PlayerPrefs.SetInt("get_gold", get_gold);
            rank = "A";
        }
        else if (x < 0.8f && x >= 0.5f)
        {
            get_exp = PlayerPrefs.GetInt("get_exp") + 80;
            get_gold = PlayerPrefs.GetInt("get_gold") + 30;
            PlayerPrefs.SetInt("get_exp", get_exp);
            PlayerPrefs.SetInt("get_gold", get_gold);
            rank = "B";
        }
        else if (x < 0.5f && x >= 0.2f)
        {
            get_exp = PlayerPrefs.GetInt("get_exp") + 40;
            get_gold = PlayerPrefs.GetInt("get_gold") + 10;
            PlayerPrefs.SetInt("get_exp", get_exp);
            PlayerPrefs.SetInt("get_gold", get_gold);
            rank = "C";
        }

        else if (x < 0.2f && x >= -0.3f)
        {
            rank = "D";
        }
        else if (x < -0.3f)
        {
            get_exp = PlayerPrefs.GetInt("get_exp") + -500;
            PlayerPrefs.SetInt("get_exp", get_exp);
            rank = "F";
        }

        return rank;
    }

    //得意度の判別。(総合スコア)
    string rank_get2(int x)
    {
        string rank = "未";
        float ex_get_exp = 0f;

        // Multiplies the get_exp already raised by the four rank_get calls, and the int cast drops
        // the fraction. Example: 300 EXP with a total of 320 lands in A and becomes 390. D leaves
        // get_exp unchanged.
        if (x >= 400)
        {
            rank = "SS";
            text_ui[13].text = "EXP×2.0";
            ex_get_exp = PlayerPrefs.GetInt("get_exp") * 2.0f;
            PlayerPrefs.SetInt("get_exp", (int)ex_get_exp);
        }
        else if (x < 400 && x >= 350)
        {
            rank = "S";
            text_ui[13].text = "EXP×1.5";
            ex_get_exp = PlayerPrefs.GetInt("get_exp") * 1.5f;
            PlayerPrefs.SetInt("get_exp", (int)ex_get_exp);
        }
        else if (x < 350 && x >= 300)
        {
            rank = "A";
            text_ui[13].text = "EXP×1.3";
            ex_get_exp = PlayerPrefs.GetInt("get_exp") * 1.3f;
            PlayerPrefs.SetInt("get_exp", (int)ex_get_exp);

        }
        else if (x < 300 && x >= 200)
        {
            rank = "B";
            text_ui[13].text = "EXP×1.2";
            ex_get_exp = PlayerPrefs.GetInt("get_exp") * 1.2f;
            PlayerPrefs.SetInt("get_exp", (int)ex_get_exp);

        }
        else if (x < 200 && x >= 100)
        {
            rank = "C";
            text_ui[13].text = "EXP×1.1";
            ex_get_exp = PlayerPrefs.GetInt("get_exp") * 1.1f;
            PlayerPrefs.SetInt("get_exp", (int)ex_get_exp);


        }

        else if (x < 100)
        {
            rank = "D";
            text_ui[13].text = "EXP×1.0";

        }
        total_rank = rank;//セーブ
        return rank;
    }


    void score_set(int use_stage, int score)
    {
        string score_key;
        string rank_key;

        // Keys follow the score_i and rank_i pattern that menu_data reads for stages 1 to 5.
        score_key = "score_" + use_stage;//文字結合。

        // Only a strictly higher score replaces the saved one, and the rank is written with it so
        // both come from the same run; an unset key reads as 0, so a first score of 0 or less is
        // not stored.
        if (score > PlayerPrefs.GetInt(score_key))
        {
            PlayerPrefs.SetInt(score_key, score);
            rank_key = "rank_" + use_stage;
            PlayerPrefs.SetString(rank_key, total_rank);

        }
    }
}
