/*
 * Plays a click-through dialogue chosen by the saved use_stage value, then leaves for the next
 * scene. Start hides every portrait under images_parent, fills message_text, sets max_line and the
 * opening speaker, and shows the first line. Each left click in Update shows the next line through
 * TextUpdate. ImageUpdate then switches the speaker label and portrait tint for that line. When
 * line reaches max_line, SceneLoad opens the stage or ending scene. After the tutorial, it instead
 * seeds a new save's starting stats and returns to the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class message : MonoBehaviour
{
    /// <summary>
    /// Assigned in the Inspector rather than found by name; only the tutorial branch of SceneLoad
    /// shows it.
    /// </summary>
    public GameObject NowLoading;
    GameObject Canvas;
    Text panel_text, stand_text;
    /// <summary>
    /// line is the index of the next message to show, so after TextUpdate it is one past the
    /// message on screen; max_line is the line value at which a click leaves the scene.
    /// </summary>
    int line, max_line;
    /// <summary>
    /// Fixed at 15 slots; slots that a stage does not fill stay null.
    /// </summary>
    string[] message_text = new string[15];
    GameObject[] images = new GameObject[10];

    // Use this for initialization
    void Start()
    {
        Canvas = GameObject.Find("Canvas");
        panel_text = GameObject.Find("panel_text").GetComponent<Text>();
        stand_text = GameObject.Find("stand_text").GetComponent<Text>();

        GameObject parentsObj = GameObject.Find("images_parent");//親obj。

        // Every portrait starts hidden, and each stage's case below switches on only the ones it
        // needs.
        for (int i = 0; i < (parentsObj.transform.childCount); i++)
        {
            images[i] = parentsObj.transform.GetChild(i).gameObject;//.gameObjectで配列の要素を見づらくならないように。
            images[i].gameObject.SetActive(false);//false状態にする。
        }

        // use_stage comes from PlayerPrefs, so it is whatever a menu button stored; on a save
        // where the key was never written GetInt returns 0, which plays the tutorial.
        switch (PlayerPrefs.GetInt("use_stage"))
        {
            case 0:
                // Only the tutorial removes LoadingCanvas, found by name, before its first line
                // appears.
                GameObject LoadingCanvas = GameObject.Find("LoadingCanvas");
                Destroy(LoadingCanvas.gameObject);

                // In every case max_line is one more than the number of messages filled in, so the
                // click after the last message is the one that reaches it; here 11 messages give
                // 12.
                max_line = 12;
                // line is still 0 here because Start runs once and TextUpdate has not yet been
                // called, so these opening settings always apply.
                if (line == 0)
                {
                    stand_text.text = "システム";
                }
                message_text[0] = "画面をクリックするとメッセージが進みます。\nこの説明は後からシナリオボタンを\nクリックして、チュートリアルを選ぶと\n読むことができます。";
                message_text[1] = "このゲームはシナリオからステージを選んで\n物語を進めていくRPGゲームです。";
                message_text[2] = "ステータスには\n体力を表すHP、精神力を表すMP、\nそして熟練度を表すLvがあります。";
                message_text[3] = "HPは敵の攻撃を受けると減り、\nMPは攻撃すると減ります。\nHPかMPが0以下になると動けなくなって\nゲームオーバーになります。";
                message_text[4] = "ステータスは他に物理攻撃力、物理防御力、\n魔法攻撃力、魔法防御力があります。\n攻撃方法は２種類あり、それぞれ数値が\n攻撃の威力に上乗せさせます。";
                message_text[5] = "そして最後に先制力。\nこの能力値が高い方が先に攻撃できます。";
                message_text[6] = "ステータスはホーム画面から「せいちょう」を\n選んで、ステージをクリアなどをして\n手に入れた経験値(EXP)を消費して能力値を\n伸ばすことができます。";
                message_text[7] = "ステージの戦闘の内容によって獲得できるEXPが\n増減します。\nステージごとにスコアが記録されます。\n高スコアを目指しましょう。";
                message_text[8] = "そしてEXPともう一つ、Goldが手に入ります。\n「おみせ」でアイテムを買うのに必要です。\nGoldの量は戦闘内容によって上下します。";
                message_text[9] = "スキル画面では、物理攻撃、魔法攻撃、\nSPスキルを入れ替えることができます。\nLvをあげることで選べる種類が\n増えていきます。";
                message_text[10] = "説明は以上です。\nこの説明は、シナリオからチュートリアルを\n選ぶと見ることができます。\n行ってらっしゃいませ！";
                // Shows message_text[0] at once and moves line to 1, so the first click shows the
                // second message.
                TextUpdate();
                break;
            case 1:
                max_line = 10;
                if (line == 0)
                {
                    stand_text.text = "アストリット";
                    // images[4] is lit in every stage's opening; ImageUpdate later dims it with
                    // the darker color or restores it with full white, which leaves the sprite
                    // untinted.
                    images[0].gameObject.SetActive(true);
                    images[4].gameObject.SetActive(true);
                }
                message_text[0] = "私の名前はアストリット=ベッカー。\n耳もあれば尻尾もあり、人間族ではない。\nれっきとした亜人族の猫族です。";
                message_text[1] = "でも、見た目はかなり人間族に近い見た目で\n生まれてしまった私は、仲間から\nのけ者にされて生きてきた。";
                message_text[2] = "私の村では人間族を嫌う人が多く、\n気づけば村から追い出されるように\n一人で生きています。";
                message_text[3] = "...私の両親ですか？";
                message_text[4] = "人間族に襲われて死んでしまいました。\n人間族では亜人族...特に猫族の毛皮は\n高く売れるそうで。";
                message_text[5] = "私は皮肉にも体に毛皮を持たなかった、\nこの特異な体質のおかげで生きています。\nこれをきっかけに村のみんなは、\n人間族に近い私をより一層嫌うようになった。";
                message_text[6] = "人間族は私も好きではなかった。\nでも亜人族の社会からはみ出した私は、\n人間族の探検家向けに出される依頼をこなし、\n賞金を稼いで生活するしかありません。";
                message_text[7] = "今日も人間族を襲うという、\n昆虫族を倒しに森に来ています。";
                message_text[8] = "これは私が生きる日常。\n今日も私は生きています。";


                TextUpdate();

                break;
            case 2:
                max_line = 13;
                if (line == 0)
                {
                    stand_text.text = "アストリット";
                    images[3].gameObject.SetActive(true);
                    images[4].gameObject.SetActive(true);
                }
                message_text[0] = "昆虫族を討伐させて報告を済ませました。\n街は色々な物があって飽きません。";
                message_text[1] = "依頼が受けやすいこともあって、\n人間族の街で暮らしています。\n暮らしてみて分かったことは...";
                message_text[2] = "アスリーさん、今日もありがとうございます。\nあなたのおかげで商隊が安心して\n通ることができます。";
                message_text[3] = "案外、亜人族も人間族もそんなに\n変わらないというところです。";
                message_text[4] = "アスリーちゃん、ありがとな！";
                message_text[5] = "ひっ！\nは、はい...\nじゃ、じゃあ私はこれにて失礼します！";
                message_text[6] = "アスリーさん、逃げちゃったじゃない...\nもっとお話ししたかったのに...";
                message_text[7] = "今日こそは話せると思って...";
                message_text[8] = "私たちを襲った人間族が脳裏に写り、\n人間族の男性は苦手です...。";
                message_text[9] = "さて...今からどうしましょうか？";
                message_text[10] = "だれか助けてくれ！\n男が暴れている！";
                message_text[11] = "暴漢かな...\nやっつけに行きましょうか。";



                TextUpdate();

                break;
            case 3:
                max_line = 6;
                if (line == 0)
                {
                    stand_text.text = "アストリット";
                    images[3].gameObject.SetActive(true);
                    images[4].gameObject.SetActive(true);
                }
                message_text[0] = "観念しなさい...。";
                message_text[1] = "めちゃくちゃ強ぇ...\nすみません、仕事がうまくいかなくて\nむしゃくしゃして...";
                message_text[2] = "最近モンスターが増えて\n色々な道が使えなくなっていますが、\nだからといって暴れるとは...\n自分勝手な人ですね。\n";
                message_text[3] = "モンスターが増えているのは事実。\n若干街に不安が漂っているのも感じる。";
                message_text[4] = "私が住む街だから原因は取り除きたい。\n明日、森の方を見てみますか...。";

                TextUpdate();

                break;
            case 4:
                max_line = 3;
                if (line == 0)
                {
                    stand_text.text = "アストリット";
                    images[1].gameObject.SetActive(true);
                    images[4].gameObject.SetActive(true);
                }
                message_text[0] = "洞窟まで来ました。\nあの使い魔の主は多分この辺りに...";
                message_text[1] = "あら？ここの壁、何か色がおかしいですね。\n...この中に主が？\n切り崩して進んでみましょう。";

                TextUpdate();

                break;
            case 5:
                max_line = 13;
                if (line == 0)
                {
                    stand_text.text = "アストリット";
                    images[2].gameObject.SetActive(true);
                    images[4].gameObject.SetActive(true);
                }
                message_text[0] = "ふむ...貴女がここの主...ですね？";
                message_text[1] = "紺藍色をした、私と同じ種族...\n亜人族の猫族がいた。";
                message_text[2] = "そうだよ。僕はミナヅキ。\n君の名前は？結構強いんだね、驚いたよ。";
                message_text[3] = "私はアストリット=ベッカー。\n洞窟の中に基地を作っているのは一体...?";
                message_text[4] = "ふふ、随分分かりきったことを聞くね。\n街のそばの洞窟に、カモフラージュして\n基地を造るなんて、侵略以外ないでしょ。";
                message_text[5] = "一応ね...。\n最近モンスターが街の商路を襲っているのも、\n貴女たちの仕業？";
                message_text[6] = "事実確認ということかい？勿論そうだよ。\nアストリットちゃんは人間じゃないんでしょ？\n亜人族なら僕と一緒に侵略しない？\n君ほどの強さなら歓迎するよ。";
                message_text[7] = "嬉しい申し出ありがとうございます。\n\n...しかし、お断りします。";
                message_text[8] = "戦いはあまり、私は好きではないので...。\n傭兵として働くのは気が進みませんわ。";
                message_text[9] = "ここまで来ておいてよく言うよ。\n規模のわからない僕たちと\n戦う方が危ないんじゃないの？";
                message_text[10] = "永遠に貴女たちに戦わされるのと、\nここで全滅させてあとは平穏に生きるか、\n選ぶなら後者じゃないかしら？";
                message_text[11] = "それもそうだね！\nじゃあ、僕は侵入者の君を除外して、\n街を侵略しよう！";
                TextUpdate();


                break;
            case 6:
                max_line = 10;
                if (line == 0)
                {
                    stand_text.text = "ミナヅキ";
                    images[2].gameObject.SetActive(true);
                    images[4].gameObject.SetActive(true);
                    images[5].gameObject.SetActive(true);
                    // The last stage opens with images[4] already dimmed, because its first
                    // speaker label is the one that ImageUpdate pairs with images[5].
                    images[4].GetComponent<Image>().color = new Color(0.3647059f, 0.3647059f, 0.3647059f, 1f);
                }
                message_text[0] = "驚いた...僕が一番強いんだけどなぁ...";
                message_text[1] = "このまま撤退してくださる？";
                message_text[2] = "いいよ。\n僕も勝てない戦はしない主義だからね。";
                message_text[3] = "あら、随分あっさり...。";
                message_text[4] = "僕たちは猫族だろ？\n気ままに楽に生きるのが一番さ。\nたくさん戦えて嬉しいけど、\n死にたくないから負けたら撤退。";
                message_text[5] = "じゃ、そういうことでじゃあね〜";
                message_text[6] = "...走る元気はあるのね。まあ、いいでしょう。\nこのまま、私も街に戻って\n報告しておきましょう。";
                message_text[7] = "そのあと街の兵士たちに報告し、\n私は家に帰った。\n明日も私の日常が始まる。";
                message_text[8] = "明日も私は生きています。";


                TextUpdate();

                break;

            default:
                break;

        }
    }

    /// <summary>
    /// x is line after TextUpdate, one past the index of the message just shown, so each check
    /// matches that message. Example in stage 2: the click that shows message_text[2] passes 3,
    /// which sets that speaker label and dims images[4]. Throughout, the current speaker's portrait
    /// is set to full white and the other gets the darker color. Stages 0, 1 and 4 have no case
    /// here, so their portraits stay as Start set them.
    /// </summary>
    private void ImageUpdate(int x)
    {
        switch (PlayerPrefs.GetInt("use_stage"))
        {
            case 2:
                if (x == 3)
                {
                    stand_text.text = "女性";
                    images[4].GetComponent<Image>().color = new Color(0.3647059f, 0.3647059f, 0.3647059f, 1f);
                }
                if (x == 4 || x == 6 || x == 12)
                {
                    stand_text.text = "アストリット";
                    images[4].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);

                }
                if (x == 5 || x == 11)
                {
                    stand_text.text = "男性";
                    images[4].GetComponent<Image>().color = new Color(0.3647059f, 0.3647059f, 0.3647059f, 1f);

                }
                // images[4] is hidden outright here and stays hidden through x == 8 and x == 9
                // until x == 10 turns it back on.
                if (x == 7)
                {
                    stand_text.text = "女性";
                    images[4].gameObject.SetActive(false);
                }
                if (x == 8)
                {
                    stand_text.text = "男性";
                }
                if (x == 9)
                {
                    stand_text.text = "アストリット";
                }
                if (x == 10)
                {
                    stand_text.text = "アストリット";
                    images[4].gameObject.SetActive(true);
                }
                break;

            case 3:
                if (x == 2)
                {
                    stand_text.text = "暴漢";
                    images[4].GetComponent<Image>().color = new Color(0.3647059f, 0.3647059f, 0.3647059f, 1f);

                }
                if (x == 3)
                {
                    stand_text.text = "アストリット";
                    images[4].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);

                }
                if (x == 4)
                {
                    images[4].GetComponent<Image>().color = new Color(0.3647059f, 0.3647059f, 0.3647059f, 1f);
                    //灰色にするためだけの処理。
                }
                break;
            case 5:
                if (x == 2)
                {
                    images[4].GetComponent<Image>().color = new Color(0.3647059f, 0.3647059f, 0.3647059f, 1f);
                }
                // images[5] is switched on here; from x == 4 onward the two portraits swap between
                // dim and full white as the speaker changes.
                if (x == 3)
                {
                    stand_text.text = "ミナヅキ";
                    images[5].gameObject.SetActive(true);
                }
                if (x == 4 || x == 6 || x == 8 || x == 11)
                {
                    stand_text.text = "アストリット";
                    images[5].GetComponent<Image>().color = new Color(0.3647059f, 0.3647059f, 0.3647059f, 1f);
                    images[4].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                }
                if (x == 5 || x == 7 || x == 10 || x == 12)
                {
                    stand_text.text = "ミナヅキ";
                    images[4].GetComponent<Image>().color = new Color(0.3647059f, 0.3647059f, 0.3647059f, 1f);
                    images[5].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                }
                break;
            case 6:
                if (x == 2 || x == 4)
                {
                    stand_text.text = "アストリット";
                    images[5].GetComponent<Image>().color = new Color(0.3647059f, 0.3647059f, 0.3647059f, 1f);
                    images[4].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                }
                if (x == 3 || x == 5)
                {
                    stand_text.text = "ミナヅキ";
                    images[4].GetComponent<Image>().color = new Color(0.3647059f, 0.3647059f, 0.3647059f, 1f);
                    images[5].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                }
                if (x == 7)
                {
                    images[5].gameObject.SetActive(false);
                    stand_text.text = "アストリット";
                    images[4].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                }
                // Swaps images[4] out for images[3] for the closing lines; no later x in this
                // stage changes them again.
                if(x==8)
                {
                    images[3].gameObject.SetActive(true);
                    images[4].gameObject.SetActive(false);
                }
                break;

            default:
                break;

        }
    }

    // Update is called once per frame
    void Update()
    {
        // The order matters: TextUpdate advances line before ImageUpdate reads it, and the
        // max_line check below sees the new value in the same frame. The click that shows the
        // empty slot after the last message therefore also calls SceneLoad. Example in stage 4:
        // Start leaves line at 1, the first click moves it to 2, and the second moves it to 3,
        // which equals max_line and loads.
        if (line < message_text.Length && Input.GetMouseButtonDown(0))
        {
            TextUpdate();
            ImageUpdate(line);
        }

        if (line == max_line && Input.GetMouseButtonDown(0))
        {
            SceneLoad();
        }

    }

    void TextUpdate()
    {
        // Has no bounds check of its own; Update only calls it while line is below the array
        // length.
        panel_text.text = message_text[line];
        line++;
    }

    public void SceneLoad()
    {
        // Stages 1 to 6 go on to gameplay or the ending; 0, the tutorial, goes back to the menu.
        if (PlayerPrefs.GetInt("use_stage") > 0)
        {

            Destroy(Canvas.gameObject);//メッセージ内のCanvasのオブジェクトはステージ0に跨る。

            if (PlayerPrefs.GetInt("use_stage") == 6)
            {
                SceneManager.LoadScene("ending");
            }
            else
            {
                SceneManager.LoadScene("stage");
            }

        }
        else
        {
            NowLoading.gameObject.SetActive(true);


            //ステータスの始めの値
            if (PlayerPrefs.GetInt("scenario") >= 1)
            {

            }
            else
            {
                // These keys are the ones menu_data prints; a scenario of 1 enables the first
                // scenario button there.
                PlayerPrefs.SetInt("scenario", 1);//始めるを押すとシナリオが1になる。
                PlayerPrefs.SetInt("Lv", 1);
                PlayerPrefs.SetFloat("HP", 220f);
                PlayerPrefs.SetFloat("MP", 220f);
                PlayerPrefs.SetInt("A_base", 0);
                PlayerPrefs.SetInt("B_base", 0);
                PlayerPrefs.SetInt("C_base", 0);
                PlayerPrefs.SetInt("D_base", 0);
                PlayerPrefs.SetInt("S_base", 10);
                // Each of the three skill slots is stored as a value, a cost and a name under
                // matching key prefixes.
                PlayerPrefs.SetInt("A", 35); //スキルが入っているところ
                PlayerPrefs.SetInt("A_cost", 9);
                PlayerPrefs.SetString("A_skil_name", "スティング");
                PlayerPrefs.SetInt("C", 25);
                PlayerPrefs.SetInt("C_cost", 5);
                PlayerPrefs.SetString("C_skil_name", "ブルースパーク");
                PlayerPrefs.SetInt("SP", 85);
                PlayerPrefs.SetInt("SP_cost", 185);
                PlayerPrefs.SetString("SP_skil_name", "ジェットスティング");

                PlayerPrefs.SetInt("SP_atk", 1);

                PlayerPrefs.SetInt("gold", 300);
                PlayerPrefs.SetInt("exp", 0);
            }

            SceneManager.LoadScene("menu");
        }

    }
}
