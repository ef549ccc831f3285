/*
 * Runs a turn-based battle for the stage number stored under the "use_stage" preference, and keeps
 * every battle number (enemy stats and current HP, MP and SP) in PlayerPrefs rather than in
 * fields. Start builds the scene, loads the stage's enemy stats and fills the status texts. UI
 * buttons then drive the player's turn, and Invoke chains the steps with one-second pauses:
 * AsryMethod resolves a player hit and schedules EnemyMethod, which either announces the enemy's
 * move and schedules DamegeMethod or, when the enemy is defeated, brings in the boss or marks the
 * battle won. DamegeMethod hits the player and schedules ReturnMethod, which reopens the command
 * menu. The field atk_p is shared by both sides: it holds the player's attack type, the stage-5
 * enemy's chosen move, and 4 for a reflected blow.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class stage_data : MonoBehaviour
{
    /// <summary>
    /// Stage music source; its volume comes from volumeBGM, and it is disabled on a win or a game
    /// over so the music stops.
    /// </summary>
    private AudioSource BGM;
    /// <summary>
    /// First enemy shown; it is shaken on every player hit, even after the boss has replaced it.
    /// </summary>
    private GameObject e_img;
    /// <summary>
    /// Second enemy image; on stages 2 and 5 Start points it at e_img, so the single enemy counts
    /// as the boss.
    /// </summary>
    private GameObject boss_img;
    /// <summary>
    /// The active stage background, shaken when the player takes damage.
    /// </summary>
    private GameObject BG_img;
    /// <summary>
    /// Sound picked by EnemyMethod for the enemy's move and played later by DamegeMethod, so
    /// EnemyMethod must run first on each enemy turn.
    /// </summary>
    private AudioSource e_atk_SE;
    private AudioClip clip;
    
    /// <summary>
    /// These arrays are filled from the children of scene parents in Start; a parent with more
    /// children than an array's size throws IndexOutOfRangeException there.
    /// </summary>
    private GameObject[] BG_stage = new GameObject[11];
    private GameObject[] enemy_image = new GameObject[20];
    private GameObject[] battle_panel = new GameObject[7];
    /// <summary>
    /// Slots as used below: 0 dialogue, 1 level, 2 HP, 3 MP, 4 SP, 5 enemy HP, 6 to 8 skill
    /// details, 9 damage number, 10 move name, 11 special move name, 12 player passive, 13 enemy
    /// passive.
    /// </summary>
    private Text[] system_text = new Text[14];
    private AudioSource[] SE = new AudioSource[10];

    /// <summary>
    /// Item count labels in the order h, m, hs, ms, hh, mh, matching the item methods below.
    /// </summary>
    public Text[] item = new Text[6];

    /// <summary>
    /// Per-stage music volume, indexed by use_stage minus 1, so only stages 1 to 5 have an entry.
    /// </summary>
    float[] volumeBGM = new float[5];

    
    /// <summary>
    /// boss_f: the current enemy is the last one; SP_f: the pending player attack is the special;
    /// Fin_f: the battle is won and the next press shows results; hit_cure: the attack should heal
    /// by half its damage.
    /// </summary>
    private bool boss_f, SP_f, Fin_f, hit_cure;
    /// <summary>
    /// atk_p selects the formula for the next AsryMethod or DamegeMethod; back_d holds enemy damage
    /// waiting to be reflected.
    /// </summary>
    private int atk_p, back_d;
    private float item_p;
    /// <summary>
    /// cure_q is the heal amount and cure picks HP (true) or MP (false); both are set just before
    /// CureMethod reads them.
    /// </summary>
    private int cure_q;
    private bool cure;

    // Use this for initialization
    void Start()
    {
        //ステージ別BGM調整
        volumeBGM[0] = 1.0f;
        volumeBGM[1] = 0.5f;
        volumeBGM[2] = 0.6f;
        volumeBGM[3] = 0.4f;
        volumeBGM[4] = 0.8f;
        
        Loading.Load_f = true;

        Text load = GameObject.Find("load_text").GetComponent<Text>();
        load.text = "Touch Start";

        // Clears the per-battle tallies: overkill and the item penalty add up during the battle,
        // and gold and exp are set by ResultMethod on a win.
        PlayerPrefs.SetFloat("overkill", 0.0f);
        PlayerPrefs.SetFloat("ItemPena", 0.0f);
        PlayerPrefs.SetInt("get_gold", 0);
        PlayerPrefs.SetInt("get_exp", 0);
        
        GameObject BG_stages = GameObject.Find("BG_parent");
        for (int count = 0; count < BG_stages.transform.childCount; count++)
        {
            BG_stage[count] = BG_stages.transform.GetChild(count).gameObject;

            // Background children are in stage order, so stage 1 uses child 0; every other
            // background is hidden.
            if ((PlayerPrefs.GetInt("use_stage") - 1) == count)
            {
                BG_img = BG_stage[count];
            }
            else
            {
                BG_stage[count].gameObject.SetActive(false);
            }
        }

        BGM = GameObject.Find("BGM1").GetComponent<AudioSource>();

        // The music file name follows the stage number; stage 3, for example, loads bgm/BGM_3 from
        // Resources.
        clip = Resources.Load("bgm/BGM_" + PlayerPrefs.GetInt("use_stage")) as AudioClip;
        BGM.clip = clip;

        BGM.volume = volumeBGM[PlayerPrefs.GetInt("use_stage")-1];
        BGM.Play();
        
        string stage_num = PlayerPrefs.GetInt("use_stage").ToString();

        // Both images are looked up before the loop below hides every enemy child, because
        // GameObject.Find only returns active objects.
        e_img = GameObject.Find("enemy_image" + stage_num);
        boss_img = GameObject.Find("enemy_boss_image" + stage_num);

        GameObject enemys = GameObject.Find("enemy_parent");
        for (int count = 0; count < enemys.transform.childCount; count++)
        {
            enemy_image[count] = enemys.transform.GetChild(count).gameObject;
            enemy_image[count].gameObject.SetActive(false);
        }
        // Only the first enemy is shown; boss_img stays hidden until BossMethod activates it.
        e_img.gameObject.SetActive(true);
        
        GameObject panels = GameObject.Find("panel_parent");
        for (int count = 0; count < panels.transform.childCount; count++)
        {
            battle_panel[count] = panels.transform.GetChild(count).gameObject;
            battle_panel[count].gameObject.SetActive(false);
        }

        GameObject texts = GameObject.Find("text_parent");
        for (int count = 0; count < texts.transform.childCount; count++)
        {
            system_text[count] = texts.transform.GetChild(count).GetComponent<Text>();
            // The first six texts (dialogue, level, HP, MP, SP, enemy HP) stay visible; the rest
            // appear only during actions.
            if (count > 5){
                system_text[count].gameObject.SetActive(false);
            }
        }
        
        GameObject SE_parent = GameObject.Find("SE_parent");
        for (int count = 0; count < SE_parent.transform.childCount; count++)
        {
            SE[count] = SE_parent.transform.GetChild(count).GetComponent<AudioSource>();
        }
        
        // Counts come from the saved stock; the item methods update the same labels when an item
        // is used.
        item[0].text = PlayerPrefs.GetInt("h_item") + "個";
        item[1].text = PlayerPrefs.GetInt("m_item") + "個";
        item[2].text = PlayerPrefs.GetInt("hs_item") + "個";
        item[3].text = PlayerPrefs.GetInt("ms_item") + "個";
        item[4].text = PlayerPrefs.GetInt("hh_item") + "個";
        item[5].text = PlayerPrefs.GetInt("mh_item") + "個";

        battle_panel[0].gameObject.SetActive(true);

        // Each stage sets its opening line and its enemy stats. Stages 2 and 5 have a single
        // enemy, so e_img also serves as boss_img and boss_f starts true; defeating that enemy
        // ends the battle with no second wave.
        switch (PlayerPrefs.GetInt("use_stage"))
        {
            case 1:
                system_text[0].text = "...行きます！";
                enemy_set(50,15,5,0,0,1);
                break;
            case 2:
                system_text[0].text = "私に任せて\n逃げてください。";
                enemy_set(100,23,10,0,-3,1);
                boss_img = e_img;
                boss_f = true;
                break;
            case 3:
                system_text[0].text = "少し深く来てみました。\nよく襲われますね...。\n何かわかれば良いのですが...";
                enemy_set(100,47,35,0,10,1);
                break;
            case 4:
                system_text[0].text = "かなり怪しい...。\n絶対何かありますわね。\n解決してしまいましょう。";
                enemy_set(175,55,20,0,52,25);
                break;
            case 5:
                system_text[0].text = "...行きます。";
                enemy_set(400,30,45,75,45,45);
                boss_img = e_img;
                boss_f = true;
                break;
            default:
                break;
        }

        // The battle starts at full HP and MP with empty SP; every later step reads and writes
        // these now_ keys.
        PlayerPrefs.SetFloat("now_hp",PlayerPrefs.GetFloat("HP"));
        PlayerPrefs.SetFloat("now_mp",PlayerPrefs.GetFloat("MP"));
        PlayerPrefs.SetInt("now_sp",0);

        system_text[1].text = "Lv." + PlayerPrefs.GetInt("Lv");
        system_text[2].text = "HP:" + PlayerPrefs.GetFloat("HP") + "/" + PlayerPrefs.GetFloat("HP");
        system_text[3].text = "MP:" + PlayerPrefs.GetFloat("MP") + "/" + PlayerPrefs.GetFloat("MP");
        system_text[4].text = "0" + "/" + PlayerPrefs.GetInt("SP_cost");
        system_text[5].text = PlayerPrefs.GetInt("e_H").ToString();
    }
    
    /// <summary>
    /// Handles the dialogue panel's button. After a win it hides the status texts, plays the
    /// victory sound and calls ResultMethod seven seconds later; otherwise it starts the turn
    /// cycle.
    /// </summary>
    public void Next_button(){
        
        if(Fin_f)
        {
            BGM.gameObject.SetActive(false);
            
            for (int i = 0; i < 6; i++){
                system_text[i].gameObject.SetActive(false);
            }
            
            system_text[0].gameObject.SetActive(false);
            battle_panel[4].gameObject.SetActive(true);
            
            SE[9].PlayOneShot(SE[9].clip);
            Invoke("ResultMethod",7.0f);
            
        }else{
            battle_panel[0].gameObject.SetActive(false);
            system_text[0].gameObject.SetActive(false);

            // Passive P1 always gives the player the first move. Otherwise the player goes first
            // only when S_base is strictly above e_S, and a tie lets the enemy act first. This
            // also runs after the boss appears, so turn order is checked again against the boss's
            // e_S.
            if (PlayerPrefs.GetInt("P1") == 1)
            {
                StartCoroutine(P_skill("絶対先制",true));
                battle_panel[1].gameObject.SetActive(true);
            }
            else if (PlayerPrefs.GetInt("S_base") > PlayerPrefs.GetInt("e_S"))
            {
                battle_panel[1].gameObject.SetActive(true);
            }
            else
            {
                EnemyMethod();
            }
        }
    }
    
    /// <summary>
    /// Opens the attack submenu and fills its three cards with each move's power and cost, read
    /// fresh from PlayerPrefs each time.
    /// </summary>
    public void Atk_button(){
        SE[0].PlayOneShot(SE[0].clip);
        battle_panel[1].gameObject.SetActive(false);
        battle_panel[2].gameObject.SetActive(true);
        
        system_text[6].gameObject.SetActive(true);
        system_text[7].gameObject.SetActive(true);
        system_text[8].gameObject.SetActive(true);
        
        system_text[6].text = ("威力:" + PlayerPrefs.GetInt("A") + "\n消費:" + PlayerPrefs.GetInt("A_cost"));
        system_text[7].text = ("威力:" + PlayerPrefs.GetInt("C") + "\n消費:" + PlayerPrefs.GetInt("C_cost"));
        system_text[8].text = ("威力:" + PlayerPrefs.GetInt("SP") + "\n消費:" + PlayerPrefs.GetInt("SP_cost"));
    }
    
    /// <summary>
    /// Opens the item panel and hides the enemy HP text while it is up; Back_button or CureMethod
    /// shows that text again.
    /// </summary>
    public void Item_button(){
        SE[0].PlayOneShot(SE[0].clip);
        battle_panel[1].gameObject.SetActive(false);
        battle_panel[3].gameObject.SetActive(true);
        system_text[5].gameObject.SetActive(false);
    }
    
    public void Back_button(){
        SE[0].PlayOneShot(SE[0].clip);
        battle_panel[1].gameObject.SetActive(true);
        battle_panel[2].gameObject.SetActive(false);
        battle_panel[3].gameObject.SetActive(false);

        system_text[5].gameObject.SetActive(true);
        system_text[6].gameObject.SetActive(false);
        system_text[7].gameObject.SetActive(false);
        system_text[8].gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Starts the atk_p 1 attack: the MP cost is taken now and the hit lands in AsryMethod one
    /// second later. Current MP is cast to int before the cost is subtracted, so any fraction is
    /// lost. The MP ratio then goes through dead_c, which recolors the MP text and also runs its
    /// zero branch when MP reaches 0 or less.
    /// </summary>
    public void A_skill(){
        atk_p = 1;
        battle_panel[2].gameObject.SetActive(false);
        system_text[6].gameObject.SetActive(false);
        system_text[7].gameObject.SetActive(false);
        system_text[8].gameObject.SetActive(false);

        int mp = (int)PlayerPrefs.GetFloat("now_mp") - PlayerPrefs.GetInt("A_cost");
        system_text[3].text = "MP:" + mp + "/" + PlayerPrefs.GetFloat("MP");
        PlayerPrefs.SetFloat("now_mp",mp);

        system_text[10].gameObject.SetActive(true);
        system_text[10].text = PlayerPrefs.GetString("A_skil_name");
        SE[2].PlayOneShot(SE[2].clip);

        float dead = PlayerPrefs.GetFloat("now_mp") / PlayerPrefs.GetFloat("MP");
        dead_c(dead,system_text[3]);

        Invoke("AsryMethod", 1.0f);
    }
    
    /// <summary>
    /// Same as A_skill for atk_p 2, which uses C power, C_base and e_D in AsryMethod.
    /// </summary>
    public void C_skill(){
        atk_p = 2;
        battle_panel[2].gameObject.SetActive(false);
        system_text[6].gameObject.SetActive(false);
        system_text[7].gameObject.SetActive(false);
        system_text[8].gameObject.SetActive(false);

        int mp = (int)PlayerPrefs.GetFloat("now_mp") - PlayerPrefs.GetInt("C_cost");
        system_text[3].text = "MP:" + mp + "/" + PlayerPrefs.GetFloat("MP");
        PlayerPrefs.SetFloat("now_mp",mp);

        system_text[10].gameObject.SetActive(true);
        system_text[10].text = PlayerPrefs.GetString("C_skil_name");
        SE[2].PlayOneShot(SE[2].clip);

        float dead = PlayerPrefs.GetFloat("now_mp") / PlayerPrefs.GetFloat("MP");
        dead_c(dead,system_text[3]);

        Invoke("AsryMethod", 1.0f);
    }
    
    /// <summary>
    /// Acts only when enough SP is banked; otherwise the press does nothing and the submenu stays
    /// open. The formula comes from the SP_atk preference, so the special can follow any of
    /// AsryMethod's atk_p branches, while SP_f makes AsryMethod use SP as the base power.
    /// </summary>
    public void SP_skill(){
    
        if (PlayerPrefs.GetInt("now_sp") >= PlayerPrefs.GetInt("SP_cost"))
        {
            atk_p = PlayerPrefs.GetInt("SP_atk");
            SP_f = true;
            battle_panel[2].gameObject.SetActive(false);
            system_text[6].gameObject.SetActive(false);
            system_text[7].gameObject.SetActive(false);
            system_text[8].gameObject.SetActive(false);

            int sp = PlayerPrefs.GetInt("now_sp") - PlayerPrefs.GetInt("SP_cost");
            system_text[4].text = sp + "/" + PlayerPrefs.GetInt("SP_cost");
            PlayerPrefs.SetInt("now_sp",sp);

            // The SP text is red while the special is ready and black otherwise.
            if (PlayerPrefs.GetInt("now_sp") < PlayerPrefs.GetInt("SP_cost"))
            {
                system_text[4].color = new Color(0,0,0);
            }

            system_text[11].gameObject.SetActive(true);
            system_text[11].text = PlayerPrefs.GetString("SP_skil_name");
            SE[2].PlayOneShot(SE[2].clip);

            Invoke("AsryMethod", 1.0f);
        }
    }

    /// <summary>
    /// Resolves one player hit on the enemy. It takes base power from the chosen move, adds the
    /// stat formula for atk_p, then applies passives, clamping, enemy HP, SP gain, a shake and the
    /// handoff to the enemy turn. DamegeMethod also calls it directly with atk_p 4 to apply
    /// reflected damage.
    /// </summary>
    void AsryMethod(){
        
        // A special plays SE 7, atk_p 1 plays SE 4, and any other type except reflection plays SE
        // 5; a reflected hit plays no sound here.
        if(!SP_f)
        {
            if (atk_p == 1)
            {
                SE[4].PlayOneShot(SE[4].clip);
            }
            else if (atk_p != 4)
            {
                SE[5].PlayOneShot(SE[5].clip);
            }
        }
        else
        {
            SE[7].PlayOneShot(SE[7].clip);
        }
         
        system_text[10].gameObject.SetActive(false);
        system_text[11].gameObject.SetActive(false);

        // Random.Range with ints excludes the upper bound, so rand is 0 to 10.
        int rand = Random.Range(0, 11);
        int damege = 0;
        int e_hp = PlayerPrefs.GetInt("e_H");

        // Base power is the special's power, A or C power, or the reflected damage for atk_p 4.
        // Special power of exactly 150 arms an MP heal, and A power of exactly 60 arms an HP heal,
        // each worth half the final damage.
        if (SP_f)
        {
            damege = damege + PlayerPrefs.GetInt("SP");
            if (damege == 150){
                hit_cure = true;
                cure = false;
            }
            SP_f = false;
        }
        else if (atk_p == 1)
        {
            damege = damege + PlayerPrefs.GetInt("A");
            if (damege == 60)
            {
                hit_cure = true;
                cure = true;
            }
        }
        else if (atk_p == 2)
        {
            damege = damege + PlayerPrefs.GetInt("C");
        }
        else if (atk_p == 4)
        {
            damege = back_d;
        }

        if (atk_p == 1)
        {
            // Example: A 20, A_base 30, rand 5 and e_B 5 give 50 damage. A negative result is
            // clamped to 0 further down.
            damege = damege + PlayerPrefs.GetInt("A_base") + rand - PlayerPrefs.GetInt("e_B");
        }
        else if(atk_p == 2){
            damege = damege + PlayerPrefs.GetInt("C_base") + rand - PlayerPrefs.GetInt("e_D");
        }
        else if(atk_p == 3){
            // atk_p 3 adds both base stats and ignores the enemy's defenses; for example, A_base
            // 30, C_base 40 and rand 10 add 80.
            damege = damege + PlayerPrefs.GetInt("A_base") + PlayerPrefs.GetInt("C_base") + rand;
        }

        // Passive P3 doubles damage while SP is at or above the special's cost. For a special this
        // is checked after its cost was paid, so it applies only if enough SP remains.
        if (PlayerPrefs.GetInt("P3") == 1 && PlayerPrefs.GetInt("now_sp") >= PlayerPrefs.GetInt("SP_cost") && atk_p != 4)
        {
            StartCoroutine(P_skill("過剰過重",true));
            damege = damege * 2;
        }
        if (damege < 0){ damege = 0; }

        // The heal is half the final damage, using integer division; 91 damage, for example, heals
        // 45.
        if(hit_cure) {
            cure_q = damege / 2;
        }
        
        e_hp = e_hp - damege;

        // A reflected hit can leave the enemy at 1 HP but never defeats it.
        if(atk_p == 4 && e_hp < 1)
        {
            e_hp = 1;
        }

        // On stage 5 the enemy may survive a lethal blow at 1 HP with a chance of e_S percent.
        // Random.Range(1,101) gives 1 to 100, so e_S 45 succeeds on 1 to 45.
        if(PlayerPrefs.GetInt("use_stage") == 5 && e_hp < 1 && Random.Range(1,101) <= PlayerPrefs.GetInt("e_S"))
        {
            e_hp = 1;
            StartCoroutine(P_skill("根性",false));
        }

        // e_H is stored even when negative; EnemyMethod adds the amount below zero to overkill.
        PlayerPrefs.SetInt("e_H", e_hp);
        system_text[5].text = PlayerPrefs.GetInt("e_H").ToString();

        if (PlayerPrefs.GetInt("e_H") < 1){
            system_text[5].color = new Color(1,0,0);
        }

        system_text[9].gameObject.SetActive(true);
        system_text[9].text = damege.ToString();

        // Damage dealt also charges the player's SP one for one.
        int sp = PlayerPrefs.GetInt("now_sp") + damege;
        system_text[4].text = sp + "/" + PlayerPrefs.GetInt("SP_cost");
        PlayerPrefs.SetInt("now_sp", sp);

        if(PlayerPrefs.GetInt("now_sp") >= PlayerPrefs.GetInt("SP_cost"))
        {
            system_text[4].color = new Color(1,0,0);
        }
        
        iTween.ShakePosition(e_img,iTween.Hash("x", 0.3f, "y", 0.3f, "time", 0.5f));

        // Once a boss is set, boss_img shakes as well as e_img.
        if(boss_f){
            iTween.ShakePosition(boss_img, iTween.Hash("x", 0.3f, "y", 0.3f, "time", 0.5f));
        }

        // In this path CureMethod clears hit_cure and does not schedule the enemy turn; the Invoke
        // below does that.
        if (hit_cure)
        {
            CureMethod();
        }

        // A reflection already runs inside DamegeMethod's turn, which goes on to ReturnMethod, so
        // scheduling EnemyMethod here would give the enemy an extra turn.
        if (atk_p != 4)
        {
            Invoke("EnemyMethod", 1.0f);
        }
    }
    
    /// <summary>
    /// Runs after each player action. If the enemy's HP is gone, it banks overkill and either
    /// brings in the boss or ends the battle; otherwise it announces the enemy's move, picks its
    /// sound and schedules DamegeMethod.
    /// </summary>
    void EnemyMethod(){
        system_text[9].gameObject.SetActive(false);
        if (PlayerPrefs.GetInt("e_H") < 1){
            // Overkill is how far HP went below zero; an e_H of -12, for example, adds 12.
            float over = PlayerPrefs.GetInt("e_H") * -1;
            PlayerPrefs.SetFloat("overkill", PlayerPrefs.GetFloat("overkill") + over);

            // After the first enemy falls, the dialogue is shown and BossMethod loads the boss.
            // The player presses Next_button again to continue.
            if (!boss_f)
            {
                e_img.gameObject.SetActive(false);
                battle_panel[0].gameObject.SetActive(true);
                system_text[0].gameObject.SetActive(true);

                switch (PlayerPrefs.GetInt("use_stage"))
                {
                    case 1:
                        system_text[0].text = "さて、あなたが\nリーダーかしら？\n勝たせてもらいます！";
                        break;
                    case 3:
                        system_text[0].text = "これは...使い魔！？";
                        break;
                    case 4:
                        system_text[0].text = "動く影！\n武器が効きにくいから\n魔法で...!";
                        break;
                    default:
                        break;
                }
                
                BossMethod();
                return;
            }
            
            // After the boss falls, Fin_f sends the next Next_button press to the result screen.
            if (boss_f){
                boss_img.gameObject.SetActive(false);
                battle_panel[0].gameObject.SetActive(true);
                system_text[0].gameObject.SetActive(true);
                Fin_f = true;

                switch (PlayerPrefs.GetInt("use_stage")){
                    case 3:
                        system_text[0].text = "遠くの物を\n見るタイプですね...\n何か...居る...";
                        break;
                    case 4:
                        system_text[0].text = "さて、このまま\n突き進みましょう。";
                        break;
                    default:
                        system_text[0].text = "お仕事完遂です。";
                        break;
                }
            }
        }else{

            switch (PlayerPrefs.GetInt("use_stage"))
            {
                case 1:
                    system_text[10].gameObject.SetActive(true);
                    if(!boss_f){
                        system_text[10].text = "たいあたり";
                        e_atk_SE = SE[4];
                    }else{
                        system_text[10].text = "シザーカッター";
                        e_atk_SE = SE[6];
                    }
                    break;
                case 2:
                    system_text[10].gameObject.SetActive(true);
                    system_text[10].text = "パンチ";
                    e_atk_SE = SE[4];
                    break;
                case 3:
                    system_text[10].gameObject.SetActive(true);
                    if (!boss_f)
                    {
                        system_text[10].text = "シザーカッター";
                        e_atk_SE = SE[6];
                    } else {
                        system_text[10].text = "レーザーアイ";
                        e_atk_SE = SE[5];
                    }
                    break;
                case 4:
                    system_text[10].gameObject.SetActive(true);
                    if(!boss_f){
                        system_text[10].text = "うねるしょくしゅ";
                        e_atk_SE = SE[4];
                    }else{
                        system_text[10].text = "シャドウフリーズ";
                        e_atk_SE = SE[8];
                    }
                    break;
                // Random.Range(1,11) gives 1 to 10: 1 to 4 (40%) is move 0, 5 to 8 (40%) move 1, 9
                // and 10 (20%) move 2. The choice goes into atk_p for DamegeMethod, overwriting
                // the player's last attack type.
                case 5:
                    int attack = Random.Range(1,11);
                    if(attack < 5){
                        system_text[10].gameObject.SetActive(true);
                        system_text[10].text = "シールエッジ";
                        e_atk_SE = SE[6];
                        atk_p = 0;
                    }else if(attack >= 5 && attack < 9){
                        system_text[10].gameObject.SetActive(true);
                        system_text[10].text = "アイスドレイン";
                        e_atk_SE = SE[8];
                        atk_p = 1;
                    }else{
                        system_text[10].gameObject.SetActive(false);
                        system_text[11].gameObject.SetActive(true);
                        system_text[11].text = "呪いの刃";
                        e_atk_SE = SE[7];
                        atk_p = 2;
                    }
                    break;
                default:
                    break;
            }
            
            SE[2].PlayOneShot(SE[2].clip);
            Invoke("DamegeMethod", 1.0f);
        }
    }
    
    /// <summary>
    /// Computes the enemy's hit from the stage formula and applies the player's defensive passives.
    /// It then lowers HP, raises SP by the damage taken and checks HP through dead_c. HP is cast to
    /// int before the subtraction.
    /// </summary>
    void DamegeMethod() {
        system_text[10].gameObject.SetActive(false);
        system_text[11].gameObject.SetActive(false);
        int rand;
        int e_atk = 0;
        int p_def = PlayerPrefs.GetInt("B_base");
        int m_def = PlayerPrefs.GetInt("D_base");
        int max_hp = (int)PlayerPrefs.GetFloat("HP");
        int hp = (int)PlayerPrefs.GetFloat("now_hp");
        
        rand = Random.Range(0, 11);

        // On stages 1 and 2, and for non-boss enemies on 3 and 4, the enemy uses e_A against
        // B_base; bosses on 3 and 4 use e_C against D_base.
        switch (PlayerPrefs.GetInt("use_stage"))
        {
            case 1:
            case 2:
                e_atk = PlayerPrefs.GetInt("e_A") + rand - p_def;
                break;
            case 3:
            case 4:
                if(!boss_f){
                    e_atk = PlayerPrefs.GetInt("e_A") + rand - p_def;
                }else{
                    e_atk = PlayerPrefs.GetInt("e_C") + rand - m_def;
                }
                break;
            case 5:
                if(atk_p == 0){
                    e_atk = PlayerPrefs.GetInt("e_A") + rand - p_def;
                    if (e_atk < 0){ e_atk = 0; }
                    // Move 0 also drains three SP per point of damage with no floor, so SP can go
                    // below zero; 12 damage, for example, removes 36 SP.
                    int sp = PlayerPrefs.GetInt("now_sp") - e_atk*3;
                    PlayerPrefs.SetInt("now_sp", sp);
                    system_text[4].text = sp + "/" + PlayerPrefs.GetInt("SP_cost");

                    if (PlayerPrefs.GetInt("now_sp") < PlayerPrefs.GetInt("SP_cost"))
                    {
                        system_text[4].color = new Color(0, 0, 0);
                    }
                }
                else if (atk_p == 1)
                {
                    SE[1].PlayOneShot(SE[1].clip);
                    e_atk = PlayerPrefs.GetInt("e_C") + rand - m_def;
                    if (e_atk < 0){ e_atk = 0; }
                    // Move 1 heals the enemy by the damage it deals, with no upper limit.
                    int hp2 = PlayerPrefs.GetInt("e_H") + e_atk;
                    PlayerPrefs.SetInt("e_H", hp2);
                    system_text[5].text = PlayerPrefs.GetInt("e_H").ToString();
                }
                else
                {
                    // Move 2 ignores defense; with stage 5's e_A 30 and e_C 75 it deals 175 to
                    // 185.
                    e_atk = PlayerPrefs.GetInt("e_A") + PlayerPrefs.GetInt("e_C") + 70 + rand;
                }
                break;
            default:
                break;
        }
        
        // The reflect chance is S_base percent capped at 50. It is checked before the barrier, so
        // the two passives never both apply to one hit.
        int mirror = PlayerPrefs.GetInt("S_base");
        if (mirror > 50){ mirror = 50; }
        if (PlayerPrefs.GetInt("P5") == 1 && Random.Range(1, 101) <= mirror)
        {
            StartCoroutine(P_skill("鏡舞踏",true));
            back_d = e_atk;
            e_atk = 0;
            atk_p = 4;
            // AsryMethod runs at once here: it applies back_d to the enemy and adds it to SP. This
            // method then continues with zero damage to the player.
            AsryMethod();
        }else if (PlayerPrefs.GetInt("P2") == 1 && (PlayerPrefs.GetFloat("now_mp") / PlayerPrefs.GetFloat("MP")) >= 0.7f)
        {
            // Passive P2 cuts 50 damage while MP is at least 70% of max; 40 damage, for example,
            // becomes 0 after the clamp below.
            StartCoroutine(P_skill("魔法障壁", true));
            e_atk = e_atk - 50;
        }

        if (e_atk < 0) { e_atk = 0; }
        
        system_text[9].gameObject.SetActive(true);
        system_text[9].text = e_atk.ToString();
        
        e_atk_SE.PlayOneShot(e_atk_SE.clip);
        iTween.ShakePosition(BG_img, iTween.Hash("x", 0.3f, "y", 0.3f, "time", 0.5f));
        
        hp = hp - e_atk;
        system_text[2].text = "HP:" + hp + "/" + max_hp;
        
        // Taking damage also charges SP by the same amount.
        int sp2 = PlayerPrefs.GetInt("now_sp") + e_atk;
        system_text[4].text = sp2 + "/" + PlayerPrefs.GetInt("SP_cost");
        PlayerPrefs.SetInt("now_sp",sp2);

        if (PlayerPrefs.GetInt("now_sp") >= PlayerPrefs.GetInt("SP_cost")){
            
            system_text[4].color = new Color(1, 0, 0);
        }

        PlayerPrefs.SetFloat("now_hp", hp);

        float dead = PlayerPrefs.GetFloat("now_hp") / PlayerPrefs.GetFloat("HP");
        dead_c(dead, system_text[2]);

        // ReturnMethod reopens the command menu, which ends the round.
        Invoke("ReturnMethod", 1.0f);
    }
    
    void ReturnMethod(){
        system_text[9].gameObject.SetActive(false);
        battle_panel[1].gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Called by Invoke after a win. It sets the stage's rewards and advances the scenario counter
    /// only when it equals the stage just cleared, so replaying an earlier stage pays rewards
    /// without advancing. Once scenario is 6, any win sets use_stage to 6 and loads the message
    /// scene instead of the result scene.
    /// </summary>
    public void ResultMethod(){
        
        battle_panel[5].gameObject.SetActive(true);

        switch (PlayerPrefs.GetInt("use_stage")){
            case 1:
                if (PlayerPrefs.GetInt("scenario") == 1) { PlayerPrefs.SetInt("scenario", 2); }
                PlayerPrefs.SetInt("get_gold", 30);
                PlayerPrefs.SetInt("get_exp", 60);
                break;
            case 2:
                if (PlayerPrefs.GetInt("scenario") == 2) { PlayerPrefs.SetInt("scenario", 3); }
                PlayerPrefs.SetInt("get_gold", 0);
                PlayerPrefs.SetInt("get_exp", 10);
                break;
            case 3:
                if (PlayerPrefs.GetInt("scenario") == 3) { PlayerPrefs.SetInt("scenario", 4); }
                PlayerPrefs.SetInt("get_gold", 70);
                PlayerPrefs.SetInt("get_exp", 300);
                break;
            case 4:
                if (PlayerPrefs.GetInt("scenario") == 4) { PlayerPrefs.SetInt("scenario", 5); }
                PlayerPrefs.SetInt("get_gold", 20);
                PlayerPrefs.SetInt("get_exp", 1000);
                break;
            case 5:
                if (PlayerPrefs.GetInt("scenario") == 5) { PlayerPrefs.SetInt("scenario", 6); }
                PlayerPrefs.SetInt("get_gold", 0);
                PlayerPrefs.SetInt("get_exp", 1200);
                break;
            default:
                break;
        }

        if (PlayerPrefs.GetInt("scenario") == 6){
            PlayerPrefs.SetInt("use_stage", 6);
            SceneManager.LoadScene("message");
        }else{
            SceneManager.LoadScene("result");
        }
    }
    
    /// <summary>
    /// Writes the current enemy's six stats to PlayerPrefs, where every battle step reads them. As
    /// used here, H is HP; A and C are the attacks used against the player's B_base and D_base; B
    /// and D are subtracted from the player's atk_p 1 and 2 damage; S is compared with S_base for
    /// turn order and is the stage-5 survive chance.
    /// </summary>
    void enemy_set(int H, int A, int B, int C, int D, int S){
        PlayerPrefs.SetInt("e_H", H);
        PlayerPrefs.SetInt("e_A", A);
        PlayerPrefs.SetInt("e_B", B);
        PlayerPrefs.SetInt("e_C", C);
        PlayerPrefs.SetInt("e_D", D);
        PlayerPrefs.SetInt("e_S", S);
    }
    
    /// <summary>
    /// Colors a status text by the remaining ratio: above 0.5 white, above 0.2 yellow, above 0 red;
    /// 30 of 100 HP, for example, gives 0.3 and yellow. It is called with both HP and MP ratios. At
    /// 0 or below, passive P4 may leave the player at 1 HP with a chance of S_base percent capped
    /// at 50 and rewrites the HP text; otherwise the music stops and the game-over scene loads
    /// after 0.8 seconds.
    /// </summary>
    void dead_c(float dead, Text ui){
        
        if(dead > 0.5f){
            ui.color = new Color(1, 1, 1);
        }else if(dead <= 0.5f && dead > 0.2f){
            ui.color = new Color(1, 1, 0);
        }else if(dead <= 0.2f && dead > 0.0f){
            ui.color = new Color(1, 0, 0);
        }else if(dead <= 0.0f){
            
            int guts = PlayerPrefs.GetInt("S_base");
            if (guts > 50){ guts = 50; }
            if (PlayerPrefs.GetInt("P4") == 1 && Random.Range(1, 101) <= guts)
            {
                StartCoroutine(P_skill("根性", true));
                PlayerPrefs.SetFloat("now_hp",1.0f);
                system_text[2].text = "HP:" + PlayerPrefs.GetFloat("now_hp") + "/" + PlayerPrefs.GetFloat("HP");
            }
            else
            {
                BGM.gameObject.SetActive(false);
                ui.color = new Color(1, 0, 0);
                Invoke("GameoverMethod", 0.8f);
            }
        }
    }
    
    void GameoverMethod(){
        SceneManager.LoadScene("gameover");
    }
    
    /// <summary>
    /// On stages 1, 3 and 4, the only stages that reach it, this replaces the enemy stats with the
    /// second enemy's. It then shows the boss and resets the enemy HP text color from the red set
    /// at zero.
    /// </summary>
    void BossMethod(){
        
        switch (PlayerPrefs.GetInt("use_stage")){
            case 1:
                enemy_set(80,45,25,0,15,0);
                break;
            case 3:
                enemy_set(180,0,30,70,30,16);
                break;
            case 4:
                enemy_set(333,0,250,67,-70,20);
                break;
            default:
                break;
        }
        
        boss_f = true;
        boss_img.gameObject.SetActive(true);
        system_text[5].text = PlayerPrefs.GetInt("e_H").ToString();
        system_text[5].color = new Color(0, 1, 0.2156863f);
    }
    
    /// <summary>
    /// Uses one HP item if any is left: it adds 20 to the ItemPena tally, lowers the stock and its
    /// label, and heals 200 through CureMethod, which also ends the player's turn. With none left
    /// the press does nothing.
    /// </summary>
    public void H_item(){

        if (PlayerPrefs.GetInt("h_item") > 0)
        {

            item_p = PlayerPrefs.GetFloat("ItemPena");
            item_p = item_p + 20.0f;
            PlayerPrefs.SetFloat("ItemPena", item_p);

            int num = PlayerPrefs.GetInt("h_item");
            num--;
            PlayerPrefs.SetInt("h_item", num);
            item[0].text = PlayerPrefs.GetInt("h_item") + "個";

            cure = true;
            cure_q = 200;
            CureMethod();
        }
    }

    /// <summary>
    /// Same pattern as H_item with a 40 penalty and a 400 HP heal.
    /// </summary>
    public void Hs_item()
    {

        if (PlayerPrefs.GetInt("hs_item") > 0)
        {
            item_p = PlayerPrefs.GetFloat("ItemPena");
            item_p = item_p + 40.0f;
            PlayerPrefs.SetFloat("ItemPena", item_p);

            int num = PlayerPrefs.GetInt("hs_item");
            num--;
            PlayerPrefs.SetInt("hs_item", num);
            item[2].text = PlayerPrefs.GetInt("hs_item") + "個";

            cure = true;
            cure_q = 400;
            CureMethod();
        }
    }

    /// <summary>
    /// Same pattern as H_item with a 100 penalty and a 600 HP heal.
    /// </summary>
    public void Hh_item()
    {

        if (PlayerPrefs.GetInt("hh_item") > 0)
        {

            item_p = PlayerPrefs.GetFloat("ItemPena");
            item_p = item_p + 100.0f;
            PlayerPrefs.SetFloat("ItemPena", item_p);

            int num = PlayerPrefs.GetInt("hh_item");
            num--;
            PlayerPrefs.SetInt("hh_item", num);
            item[4].text = PlayerPrefs.GetInt("hh_item") + "個";

            cure = true;
            cure_q = 600;
            CureMethod();
        }
    }

    /// <summary>
    /// MP version of H_item: with cure false, the 200 goes to MP.
    /// </summary>
    public void M_item()
    {

        if (PlayerPrefs.GetInt("m_item") > 0)
        {
            item_p = PlayerPrefs.GetFloat("ItemPena");
            item_p = item_p + 20.0f;
            PlayerPrefs.SetFloat("ItemPena", item_p);

            int num = PlayerPrefs.GetInt("m_item");
            num--;
            PlayerPrefs.SetInt("m_item", num);
            item[1].text = PlayerPrefs.GetInt("m_item") + "個";

            cure = false;
            cure_q = 200;
            CureMethod();
        }
    }

    /// <summary>
    /// MP version with a 40 penalty and a 400 heal.
    /// </summary>
    public void Ms_item()
    {

        if (PlayerPrefs.GetInt("ms_item") > 0)
        {
            item_p = PlayerPrefs.GetFloat("ItemPena");
            item_p = item_p + 40.0f;
            PlayerPrefs.SetFloat("ItemPena", item_p);

            int num = PlayerPrefs.GetInt("ms_item");
            num--;
            PlayerPrefs.SetInt("ms_item", num);
            item[3].text = PlayerPrefs.GetInt("ms_item") + "個";

            cure = false;
            cure_q = 400;
            CureMethod();
        }
    }

    /// <summary>
    /// MP version with a 100 penalty and a 600 heal.
    /// </summary>
    public void Mh_item()
    {

        if (PlayerPrefs.GetInt("mh_item") > 0)
        {
            item_p = PlayerPrefs.GetFloat("ItemPena");
            item_p = item_p + 100.0f;
            PlayerPrefs.SetFloat("ItemPena", item_p);

            int num = PlayerPrefs.GetInt("mh_item");
            num--;
            PlayerPrefs.SetInt("mh_item", num);
            item[5].text = PlayerPrefs.GetInt("mh_item") + "個";

            cure = false;
            cure_q = 600;
            CureMethod();
        }
    }
    
    /// <summary>
    /// Adds cure_q to HP or MP, as cure selects, after casting the current value to int. It then
    /// writes the text and passes the new ratio to dead_c. The sum has no upper limit, so HP or MP
    /// can end above its maximum.
    /// </summary>
    void CureMethod(){
        SE[1].PlayOneShot(SE[1].clip);

        if(cure == true) {
            int hp = (int)PlayerPrefs.GetFloat("now_hp");
            hp = hp + cure_q;
            PlayerPrefs.SetFloat("now_hp", hp);
            system_text[2].text = "HP:" + PlayerPrefs.GetFloat("now_hp") + "/" + PlayerPrefs.GetFloat("HP");
            float dead1 = PlayerPrefs.GetFloat("now_hp") / PlayerPrefs.GetFloat("HP");
            dead_c(dead1, system_text[2]);
        }else{
            int mp = (int)PlayerPrefs.GetFloat("now_mp");
            mp = mp + cure_q;
            PlayerPrefs.SetFloat("now_mp",mp);
            system_text[3].text = "MP:" + PlayerPrefs.GetFloat("now_mp") + "/" + PlayerPrefs.GetFloat("MP");
            float dead2 = PlayerPrefs.GetFloat("now_mp") / PlayerPrefs.GetFloat("MP");
            dead_c(dead2, system_text[3]);
        }

        // With hit_cure false, this is an item use, which takes the player's turn and queues the
        // enemy turn. With hit_cure true, it is the heal-on-hit from AsryMethod, which only clears
        // the flag.
        if (!hit_cure)
        {
            battle_panel[3].gameObject.SetActive(false);
            system_text[5].gameObject.SetActive(true);
            Invoke("EnemyMethod", 1.0f);
        }
        else
        {
            hit_cure = false;
        }
    }

    /// <summary>
    /// Flashes a passive's name for 0.7 seconds with SE 3, in slot 12 for the player's passives and
    /// slot 13 for the enemy's. Callers start it with StartCoroutine and carry on at once, so the
    /// effect it announces is already applied.
    /// </summary>
    IEnumerator P_skill(string name, bool player)
    {
        SE[3].PlayOneShot(SE[3].clip);
        
        if (player)
        {
            system_text[12].gameObject.SetActive(true);
            system_text[12].text = name;
            yield return new WaitForSeconds(0.7f);
            system_text[12].gameObject.SetActive(false);
        }
        else
        {
            system_text[13].gameObject.SetActive(true);
            system_text[13].text = name;
            yield return new WaitForSeconds(0.7f);
            system_text[13].gameObject.SetActive(false);
        }
    }
}
