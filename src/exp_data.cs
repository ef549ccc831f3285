/*
 * Lets the player spend saved EXP on levels, HP, MP, five base stats and five one-time P skills,
 * all stored in PlayerPrefs. Start caches UI texts and sounds, draws each price from the saved
 * purchase counts, then hides the three panels, the EXP total and the close button. Each open
 * button shows one panel together with the EXP total and close button, and Close_button hides them
 * again. Each purchase method compares EXP with a price, deducts it, raises the stat, count or
 * flag, saves, and redraws the affected labels, playing skill on success and no on refusal.
 */
using UnityEngine;
using UnityEngine.UI;

public class exp_data : MonoBehaviour
{
    /// <summary>
    /// Panels shown one at a time by Lv_button, Base_button and P_button, and hidden together by
    /// Close_button and at the end of Start.
    /// </summary>
    private GameObject Lv_view;
    private GameObject base_view;
    private GameObject P_view;

    private GameObject close_button;

    /// <summary>
    /// Shows the EXP total; purchase methods rewrite it from their local value after the deduction
    /// rather than rereading PlayerPrefs.
    /// </summary>
    private Text exp_text;
    private Text Lv_text;

    //次のスキル習得レベル
    Text next_get_skill;

    //基礎ステータス
    private Text abcds_text;

    //Lvup
    private Text Lvup_text;

    //HPup
    private Text HPup_text;

    //MPup
    private Text MPup_text;

    //Aup
    private Text Aup_text;

    //Bup
    private Text Bup_text;

    //Cup
    private Text Cup_text;

    //Dup
    private Text Dup_text;

    //Sup
    private Text Sup_text;

    //SE
    private AudioSource skill;
    /// <summary>
    /// ok plays when a panel opens or closes, skill on a successful purchase and no when a purchase
    /// is refused.
    /// </summary>
    private AudioSource ok;
    private AudioSource no;

    // Start is called before the first frame update
    void Start()
    {
        // Every lookup in Start runs before the panels, close button and EXP text are hidden at
        // its end, because GameObject.Find skips inactive objects; a text placed inside a panel
        // would not be found after that.
        Lv_view = GameObject.Find("Lv_view");
        base_view = GameObject.Find("base_view");
        P_view = GameObject.Find("P_view");

        Lv_text = GameObject.Find("Lv_text").GetComponent<Text>();

        next_get_skill = GameObject.Find("next_get_skill").GetComponent<Text>();

        abcds_text = GameObject.Find("abcds_text").GetComponent<Text>();

        Lvup_text = GameObject.Find("Lvup_text").GetComponent<Text>();
        HPup_text = GameObject.Find("HPup_text").GetComponent<Text>();
        MPup_text = GameObject.Find("MPup_text").GetComponent<Text>();

        Aup_text = GameObject.Find("Aup_text").GetComponent<Text>();
        Bup_text = GameObject.Find("Bup_text").GetComponent<Text>();
        Cup_text = GameObject.Find("Cup_text").GetComponent<Text>();
        Dup_text = GameObject.Find("Dup_text").GetComponent<Text>();
        Sup_text = GameObject.Find("Sup_text").GetComponent<Text>();

        skill = GameObject.Find("SE_skill").GetComponent<AudioSource>();
        ok = GameObject.Find("SE_ok").GetComponent<AudioSource>();
        no = GameObject.Find("SE_no").GetComponent<AudioSource>();

        // PlayerPrefs returns 0 for keys never saved, so a fresh save shows LV.0, HP:0 and MP:0
        // here.
        Lv_text.text = "LV." + PlayerPrefs.GetInt("Lv")
            +"\nHP:" + PlayerPrefs.GetFloat("HP")
            + "\nMP:" + PlayerPrefs.GetFloat("MP");

        //次のスキル習得レベル
        NextLvText(PlayerPrefs.GetInt("Lv"));

        //Lvアップ
        int x_payment = PlayerPrefs.GetInt("Lv") * 50 + 50;
        // The level price rises by 50 per level: 50 at Lv 0, 3*50+50 = 200 at Lv 3. lv_up_do uses
        // the same formula, so this label matches what a click will charge.
        Lvup_text.text = "EXP -" + x_payment.ToString();

        //HPupテキスト
        x_payment = PlayerPrefs.GetInt("HPup_count") + 10;
        // HP and MP prices start at 10 and rise by 1 for each purchase already made; after four HP
        // purchases the label shows 10 + 4 = 14.
        HPup_text.text = "EXP -" + x_payment.ToString();

        //MPupテキスト
        x_payment = PlayerPrefs.GetInt("MPup_count") + 10;
        MPup_text.text = "EXP -" + x_payment.ToString();

        //キャラごとの基礎ステータス
        abcds_text.text = "物理攻撃力:" + PlayerPrefs.GetInt("A_base")
            + "\n物理防御力:" + PlayerPrefs.GetInt("B_base")
            + "\n魔法攻撃力:" + PlayerPrefs.GetInt("C_base")
            + "\n魔法防御力:" + PlayerPrefs.GetInt("D_base")
            + "\n　　先制力" + PlayerPrefs.GetInt("S_base");

        //各初期化
        x_payment = PlayerPrefs.GetInt("Aup_count") + 10;
        // A to D use the same count+10 price as HP and MP.
        Aup_text.text = "EXP -" + x_payment.ToString();
        x_payment = PlayerPrefs.GetInt("Bup_count") + 10;
        Bup_text.text = "EXP -" + x_payment.ToString();
        x_payment = PlayerPrefs.GetInt("Cup_count") + 10;
        Cup_text.text = "EXP -" + x_payment.ToString();
        x_payment = PlayerPrefs.GetInt("Dup_count") + 10;
        Dup_text.text = "EXP -" + x_payment.ToString();
        // S rises ten times as fast as A to D: 100 at first, then 110, 120 and so on.
        x_payment = PlayerPrefs.GetInt("Sup_count") * 10 + 100;
        Sup_text.text = "EXP -" + x_payment.ToString();

        // All three panels start hidden; they appear only through their open buttons.
        Lv_view.gameObject.SetActive(false);
        base_view.gameObject.SetActive(false);
        P_view.gameObject.SetActive(false);

        close_button = GameObject.Find("close_button");
        close_button.gameObject.SetActive(false);

        exp_text = GameObject.Find("exp_text").GetComponent<Text>();
        // A missing exp key reads as 0, so a fresh save shows 0EXP.
        exp_text.text = PlayerPrefs.GetInt("exp") + "EXP";

        exp_text.gameObject.SetActive(false);


    }

    /// <summary>
    /// Opening a panel also shows the EXP total and the close button, which Start and Close_button
    /// keep hidden.
    /// </summary>
    public void Lv_button()
    {
        ok.PlayOneShot(ok.clip);

        Lv_view.gameObject.SetActive(true);

        exp_text.gameObject.SetActive(true);

        close_button.gameObject.SetActive(true);
    }

    public void Base_button()
    {
        ok.PlayOneShot(ok.clip);

        base_view.gameObject.SetActive(true);

        exp_text.gameObject.SetActive(true);

        close_button.gameObject.SetActive(true);
    }

    /// <summary>
    /// Other panels are left as they are, so opening this one after another leaves both visible
    /// until Close_button hides them together.
    /// </summary>
    public void P_button()
    {
        ok.PlayOneShot(ok.clip);

        P_view.gameObject.SetActive(true);

        exp_text.gameObject.SetActive(true);

        close_button.gameObject.SetActive(true);

        //P取得表示
        if(PlayerPrefs.GetInt("P1") == 1)
        {
            // Looked up here, after P_view is made active, because Find returns only active
            // objects. Labels of unbought skills are left as they are, and nothing here sets an
            // acquired label back.
            Text P1_text = GameObject.Find("P1_text").GetComponent<Text>();
            P1_text.text = "取得済み";
        }
        if (PlayerPrefs.GetInt("P2") == 1)
        {
            Text P2_text = GameObject.Find("P2_text").GetComponent<Text>();
            P2_text.text = "取得済み";
        }
        if (PlayerPrefs.GetInt("P3") == 1)
        {
            Text P3_text = GameObject.Find("P3_text").GetComponent<Text>();
            P3_text.text = "取得済み";
        }
        if (PlayerPrefs.GetInt("P4") == 1)
        {
            Text P4_text = GameObject.Find("P4_text").GetComponent<Text>();
            P4_text.text = "取得済み";
        }
        if (PlayerPrefs.GetInt("P5") == 1)
        {
            Text P5_text = GameObject.Find("P5_text").GetComponent<Text>();
            P5_text.text = "取得済み";
        }

    }

    /// <summary>
    /// Hides all three panels whichever was opened, along with the EXP total and close button,
    /// returning to the state Start leaves.
    /// </summary>
    public void Close_button()
    {
        ok.PlayOneShot(ok.clip);

        Lv_view.gameObject.SetActive(false);
        base_view.gameObject.SetActive(false);
        P_view.gameObject.SetActive(false);

        exp_text.gameObject.SetActive(false);

        close_button.gameObject.SetActive(false);
    }

    //レベルアップ
    public void lv_up_do()
    {
        //必要経験値
        int x_payment = PlayerPrefs.GetInt("Lv") * 50 + 50;

        //必要経験値を所持しているか？
        if (PlayerPrefs.GetInt("exp") >= x_payment)
        {
            // The test is >=, so an exact amount is enough: at Lv 3 with 200 EXP the price of 200
            // leaves 0.
            skill.PlayOneShot(skill.clip);

            //EXP減少
            int x = PlayerPrefs.GetInt("exp");
            x -= x_payment;
            PlayerPrefs.SetInt("exp", x);

            //レベル上昇
            int y = PlayerPrefs.GetInt("Lv");
            // y is the new level, passed to NextLvText so the hint changes as soon as a threshold
            // is reached; going from Lv 3 to 4 changes the hint from Lv.4 to Lv.6.
            y += 1;
            PlayerPrefs.SetInt("Lv", y);

            //次のスキル習得レベル
            NextLvText(y);

            //EXPテキスト
            exp_text.text = x.ToString() + "EXP";

            //HPとMP上昇
            float temp_hp = PlayerPrefs.GetFloat("HP");
            float temp_mp = PlayerPrefs.GetFloat("MP");

            // Each level adds a flat 15 to both HP and MP, on top of the +3 per HP_up_do or
            // MP_up_do purchase.
            temp_hp += 15;
            temp_mp += 15;

            PlayerPrefs.SetFloat("HP", temp_hp);
            PlayerPrefs.SetFloat("MP", temp_mp);

            //データテキスト更新
            Lv_text.text = "LV." + PlayerPrefs.GetInt("Lv")
                + "\nHP:" + PlayerPrefs.GetFloat("HP")
                + "\nMP:" + PlayerPrefs.GetFloat("MP");

            //Lvアップ
            x_payment = PlayerPrefs.GetInt("Lv") * 50 + 50;
            // Recomputed from the new level so the label shows the next price: 200 becomes 250
            // after going from Lv 3 to 4.
            Lvup_text.text = "EXP -" + x_payment.ToString();
        }
        else
        {
            // On refusal nothing is saved or redrawn; only the no sound plays.
            no.PlayOneShot(no.clip);
        }

    }

    //HPアップ
    public void HP_up_do()
    {
        //必要経験値
        int x_payment = PlayerPrefs.GetInt("HPup_count") + 10;

        //必要経験値を所持しているか？
        if (PlayerPrefs.GetInt("exp") >= x_payment)
        {
            // The count is raised before the deduction, but x_payment was already taken from the
            // old count, so the charge is the old price and the label at the end shows the new
            // one: pay 14, then see 15.
            PlayerPrefs.SetInt("HPup_count",PlayerPrefs.GetInt("HPup_count") + 1);

            skill.PlayOneShot(skill.clip);

            //EXP減少
            int x = PlayerPrefs.GetInt("exp");
            x -= x_payment;
            PlayerPrefs.SetInt("exp", x);

            exp_text.text = x.ToString() + "EXP";

            //HP上昇
            float temp_hp = PlayerPrefs.GetFloat("HP");

            // +3 HP per purchase, kept as a float like the value lv_up_do raises by 15.
            temp_hp += 3;

            PlayerPrefs.SetFloat("HP", temp_hp);

            //データテキスト更新
            Lv_text.text = "LV." + PlayerPrefs.GetInt("Lv")
                + "\nHP:" + PlayerPrefs.GetFloat("HP")
                + "\nMP:" + PlayerPrefs.GetFloat("MP");


            // Reread after the increment, so this is the price of the next purchase.
            x_payment = PlayerPrefs.GetInt("HPup_count") + 10;
            HPup_text.text = "EXP -" + x_payment.ToString();
        }
        else
        {
            no.PlayOneShot(no.clip);
        }

    }

    //MPアップ
    public void MP_up_do()
    {
        //必要経験値
        int x_payment = PlayerPrefs.GetInt("MPup_count") + 10;

        //必要経験値を所持しているか？
        if (PlayerPrefs.GetInt("exp") >= x_payment)
        {
            // Same order as HP_up_do: the count rises here, but the deduction below still uses the
            // price from before it.
            PlayerPrefs.SetInt("MPup_count", PlayerPrefs.GetInt("MPup_count") + 1);

            skill.PlayOneShot(skill.clip);

            //EXP減少
            int x = PlayerPrefs.GetInt("exp");
            x -= x_payment;
            PlayerPrefs.SetInt("exp", x);

            exp_text.text = x.ToString() + "EXP";

            //MP上昇
            float temp_mp = PlayerPrefs.GetFloat("MP");

            // +3 MP per purchase.
            temp_mp += 3;

            PlayerPrefs.SetFloat("MP", temp_mp);

            //データテキスト更新
            Lv_text.text = "LV." + PlayerPrefs.GetInt("Lv")
                + "\nHP:" + PlayerPrefs.GetFloat("HP")
                + "\nMP:" + PlayerPrefs.GetFloat("MP");


            x_payment = PlayerPrefs.GetInt("MPup_count") + 10;
            MPup_text.text = "EXP -" + x_payment.ToString();
        }
        else
        {
            no.PlayOneShot(no.clip);
        }

    }


    //キャラ数値用

    //A基礎値アップ
    public void A_up_do()
    {
        // Same steps as HP_up_do, but on the integer base stat A_base, which gains 1 per purchase.
        int x_payment = PlayerPrefs.GetInt("Aup_count") + 10;
        

        if (PlayerPrefs.GetInt("exp") >= x_payment)
        {
            //データ保存
            PlayerPrefs.SetInt("Aup_count", PlayerPrefs.GetInt("Aup_count") + 1);

            skill.PlayOneShot(skill.clip);

            //EXP減少
            int x = PlayerPrefs.GetInt("exp");
            x -= x_payment;
            PlayerPrefs.SetInt("exp", x);
            //テキスト
            exp_text.text = x.ToString() + "EXP";

            //数値上昇
            int base_value = PlayerPrefs.GetInt("A_base");
            // abcds_text is redrawn in full below, so all five base values stay in step with
            // PlayerPrefs after any single purchase.
            base_value += 1;
            PlayerPrefs.SetInt("A_base", base_value);

            //表示数値更新
            abcds_text.text = "物理攻撃力:" + PlayerPrefs.GetInt("A_base")
                + "\n物理防御力:" + PlayerPrefs.GetInt("B_base")
                + "\n魔法攻撃力:" + PlayerPrefs.GetInt("C_base")
                + "\n魔法防御力:" + PlayerPrefs.GetInt("D_base")
                + "\n　　先制力" + PlayerPrefs.GetInt("S_base");

            x_payment = PlayerPrefs.GetInt("Aup_count") + 10;
            Aup_text.text = "EXP -" + x_payment.ToString();
        }
        else
        {
            no.PlayOneShot(no.clip);
        }

    }

    //B基礎値アップ
    public void B_up_do()
    {
        int x_payment = PlayerPrefs.GetInt("Bup_count") + 10;
        

        if (PlayerPrefs.GetInt("exp") >= x_payment)
        {
            //データ保存
            PlayerPrefs.SetInt("Bup_count", PlayerPrefs.GetInt("Bup_count") + 1);

            skill.PlayOneShot(skill.clip);

            //EXP減少
            int x = PlayerPrefs.GetInt("exp");
            x -= x_payment;
            PlayerPrefs.SetInt("exp", x);
            //テキスト
            exp_text.text = x.ToString() + "EXP";

            //数値上昇
            int base_value = PlayerPrefs.GetInt("B_base");
            // B and D gain 2 per purchase, A and C gain 1, all at the same count+10 price.
            base_value += 2;
            PlayerPrefs.SetInt("B_base", base_value);

            //表示数値更新
            abcds_text.text = "物理攻撃力:" + PlayerPrefs.GetInt("A_base")
                + "\n物理防御力:" + PlayerPrefs.GetInt("B_base")
                + "\n魔法攻撃力:" + PlayerPrefs.GetInt("C_base")
                + "\n魔法防御力:" + PlayerPrefs.GetInt("D_base")
                + "\n　　先制力" + PlayerPrefs.GetInt("S_base");

            x_payment = PlayerPrefs.GetInt("Bup_count") + 10;
            Bup_text.text = "EXP -" + x_payment.ToString();
        }
        else
        {
            no.PlayOneShot(no.clip);
        }
        
    }

    //C基礎値アップ
    public void C_up_do()
    {
        int x_payment = PlayerPrefs.GetInt("Cup_count") + 10;
        

        if (PlayerPrefs.GetInt("exp") >= x_payment)
        {
            //データ保存
            PlayerPrefs.SetInt("Cup_count", PlayerPrefs.GetInt("Cup_count") + 1);

            skill.PlayOneShot(skill.clip);

            //EXP減少
            int x = PlayerPrefs.GetInt("exp");
            x -= x_payment;
            PlayerPrefs.SetInt("exp", x);
            //テキスト
            exp_text.text = x.ToString() + "EXP";

            //数値上昇
            int base_value = PlayerPrefs.GetInt("C_base");
            base_value += 1;
            PlayerPrefs.SetInt("C_base", base_value);

            //表示数値更新
            abcds_text.text = "物理攻撃力:" + PlayerPrefs.GetInt("A_base")
                + "\n物理防御力:" + PlayerPrefs.GetInt("B_base")
                + "\n魔法攻撃力:" + PlayerPrefs.GetInt("C_base")
                + "\n魔法防御力:" + PlayerPrefs.GetInt("D_base")
                + "\n　　先制力" + PlayerPrefs.GetInt("S_base");

            x_payment = PlayerPrefs.GetInt("Cup_count") + 10;
            Cup_text.text = "EXP -" + x_payment.ToString();
        }
        else
        {
            no.PlayOneShot(no.clip);
        }

    }

    //D基礎値アップ
    public void D_up_do()
    {
        int x_payment = PlayerPrefs.GetInt("Dup_count") + 10;
        

        if (PlayerPrefs.GetInt("exp") >= x_payment)
        {
            //データ保存
            PlayerPrefs.SetInt("Dup_count", PlayerPrefs.GetInt("Dup_count") + 1);

            skill.PlayOneShot(skill.clip);

            //EXP減少
            int x = PlayerPrefs.GetInt("exp");
            x -= x_payment;
            PlayerPrefs.SetInt("exp", x);
            //テキスト
            exp_text.text = x.ToString() + "EXP";

            //数値上昇
            int base_value = PlayerPrefs.GetInt("D_base");
            // D gains 2 per purchase, as B does.
            base_value += 2;
            PlayerPrefs.SetInt("D_base", base_value);

            //表示数値更新
            abcds_text.text = "物理攻撃力:" + PlayerPrefs.GetInt("A_base")
                + "\n物理防御力:" + PlayerPrefs.GetInt("B_base")
                + "\n魔法攻撃力:" + PlayerPrefs.GetInt("C_base")
                + "\n魔法防御力:" + PlayerPrefs.GetInt("D_base")
                + "\n　　先制力" + PlayerPrefs.GetInt("S_base");

            x_payment = PlayerPrefs.GetInt("Dup_count") + 10;
            Dup_text.text = "EXP -" + x_payment.ToString();
        }
        else
        {
            no.PlayOneShot(no.clip);
        }
        
    }

    //S基礎値
    public void S_up_do()
    {
        // The fourth S purchase, made after three, costs 3*10+100 = 130.
        int x_payment = PlayerPrefs.GetInt("Sup_count") * 10 + 100;
        

        if (PlayerPrefs.GetInt("exp") >= x_payment)
        {
            //データ保存
            PlayerPrefs.SetInt("Sup_count", PlayerPrefs.GetInt("Sup_count") + 1);

            skill.PlayOneShot(skill.clip);

            //EXP減少
            int x = PlayerPrefs.GetInt("exp");
            x -= x_payment;
            PlayerPrefs.SetInt("exp", x);
            //テキスト
            exp_text.text = x.ToString() + "EXP";


            //数値上昇
            int base_value = PlayerPrefs.GetInt("S_base");
            // S gains only 1 per purchase despite its higher price.
            base_value += 1;
            PlayerPrefs.SetInt("S_base", base_value);

            //表示数値更新
            abcds_text.text = "物理攻撃力:" + PlayerPrefs.GetInt("A_base")
                + "\n物理防御力:" + PlayerPrefs.GetInt("B_base")
                + "\n魔法攻撃力:" + PlayerPrefs.GetInt("C_base")
                + "\n魔法防御力:" + PlayerPrefs.GetInt("D_base")
                + "\n　　先制力" + PlayerPrefs.GetInt("S_base");

            x_payment = PlayerPrefs.GetInt("Sup_count") * 10 + 100;
            Sup_text.text = "EXP -" + x_payment.ToString();
        }
        else
        {
            no.PlayOneShot(no.clip);
        }

    }

    //スキル置き場

    public void P1_do()
    {
        // Each P skill is a one-time purchase at a fixed price (400, 700, 1500, 600 and 800 for P1
        // to P5); once the flag is 1, a click plays the refusal sound even with enough EXP.
        if (PlayerPrefs.GetInt("exp") >= 400 && PlayerPrefs.GetInt("P1") != 1)
        {
            //P獲得
            PlayerPrefs.SetInt("P1", 1);

            skill.PlayOneShot(skill.clip);

            //EXP減少
            int x = PlayerPrefs.GetInt("exp");
            // The label is written before the new total is saved, the reverse of the stat methods;
            // both happen in the same call, so on screen the result is the same.
            x -= 400;
            //テキスト
            exp_text.text = x.ToString() + "EXP";
            //保存
            PlayerPrefs.SetInt("exp", x);

            //取得テキスト
            Text P1_text = GameObject.Find("P1_text").GetComponent<Text>();
            // Find returns only active objects, so this lookup needs P_view open, as it is after
            // P_button.
            P1_text.text = "取得済み";
        }
        else
        {
            no.PlayOneShot(no.clip);
        }
    }

    public void P2_do()
    {
        // Same as P1_do, with flag P2 and a price of 700.
        if (PlayerPrefs.GetInt("exp") >= 700 && PlayerPrefs.GetInt("P2") != 1)
        {
            //P獲得
            PlayerPrefs.SetInt("P2", 1);

            skill.PlayOneShot(skill.clip);

            //EXP減少
            int x = PlayerPrefs.GetInt("exp");
            x -= 700;
            //テキスト
            exp_text.text = x.ToString() + "EXP";
            //保存
            PlayerPrefs.SetInt("exp", x);

            //取得テキスト
            Text P2_text = GameObject.Find("P2_text").GetComponent<Text>();
            P2_text.text = "取得済み";
        }
        else
        {
            no.PlayOneShot(no.clip);
        }
    }

    public void P3_do()
    {
        // Same as P1_do, with flag P3 and a price of 1500.
        if (PlayerPrefs.GetInt("exp") >= 1500 && PlayerPrefs.GetInt("P3") != 1)
        {
            //P獲得
            PlayerPrefs.SetInt("P3", 1);

            skill.PlayOneShot(skill.clip);

            //EXP減少
            int x = PlayerPrefs.GetInt("exp");
            x -= 1500;
            //テキスト
            exp_text.text = x.ToString() + "EXP";
            //保存
            PlayerPrefs.SetInt("exp", x);

            //取得テキスト
            Text P3_text = GameObject.Find("P3_text").GetComponent<Text>();
            P3_text.text = "取得済み";
        }
        else
        {
            no.PlayOneShot(no.clip);
        }
    }

    public void P4_do()
    {
        // Same as P1_do, with flag P4 and a price of 600.
        if (PlayerPrefs.GetInt("exp") >= 600 && PlayerPrefs.GetInt("P4") != 1)
        {
            //P獲得
            PlayerPrefs.SetInt("P4", 1);

            skill.PlayOneShot(skill.clip);

            //EXP減少
            int x = PlayerPrefs.GetInt("exp");
            x -= 600;
            //テキスト
            exp_text.text = x.ToString() + "EXP";
            //保存
            PlayerPrefs.SetInt("exp", x);

            //取得テキスト
            Text P4_text = GameObject.Find("P4_text").GetComponent<Text>();
            P4_text.text = "取得済み";
        }
        else
        {
            no.PlayOneShot(no.clip);
        }
    }

    public void P5_do()
    {
        // Same as P1_do, with flag P5 and a price of 800.
        if (PlayerPrefs.GetInt("exp") >= 800 && PlayerPrefs.GetInt("P5") != 1)
        {
            //P獲得
            PlayerPrefs.SetInt("P5", 1);

            skill.PlayOneShot(skill.clip);

            //EXP減少
            int x = PlayerPrefs.GetInt("exp");
            x -= 800;
            //テキスト
            exp_text.text = x.ToString() + "EXP";
            //保存
            PlayerPrefs.SetInt("exp", x);

            //取得テキスト
            Text P5_text = GameObject.Find("P5_text").GetComponent<Text>();
            P5_text.text = "取得済み";
        }
        else
        {
            no.PlayOneShot(no.clip);
        }
    }

    //次のスキル習得レベル表示
    void NextLvText(int lv)
    {
        // Levels 4, 6 and 9 are where skills unlock. Levels 9 and up fall through to default and
        // show "all learned"; so do negative values. A fresh save reads Lv as 0.
        switch (lv)
        {
            case 0:
            case 1:
            case 2:
            case 3:
                next_get_skill.text = "次のスキル習得レベル→Lv.4";
                break;
            case 4:
            case 5:
                next_get_skill.text = "次のスキル習得レベル→Lv.6";
                break;
            case 6:
            case 7:
            case 8:
                next_get_skill.text = "次のスキル習得レベル→Lv.9";
                break;
            default:
                next_get_skill.text = "スキル全て習得済み";
                break;
        }
    }

}
