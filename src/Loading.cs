/*
 * Shows a loading screen that survives scene changes and, on start, fills two UI texts with one
 * tip picked at random from a fixed set of lore and game-rule entries. Awake keeps the object
 * alive across scene loads, Start clears the static Load_f flag and writes the tip, and
 * Destroy_Button removes the object only once Load_f is true.
 */
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{

    //ローディング用CV
    GameObject L_text_parent;

    //tipsテキスト
    Text tips_title_text;
    Text tips_text;

    //ローディング完了フラグ
    public static bool Load_f;

    private void Awake()//最初に一回だけ実行される
    {
        // Passing the component keeps its whole GameObject, children included, alive across scene
        // loads, so the tip screen stays up while another scene loads until Destroy_Button removes
        // it.
        DontDestroyOnLoad(this);
    }

    public void Destroy_Button()//ゲームのスタートボタン
    {
        // While Load_f is false the press is ignored, so the screen cannot be closed early.
        if (Load_f)
        {
            Destroy(this.gameObject);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // A static field keeps its value between instances, so it is reset here; otherwise a true
        // left by an earlier screen would let this one close at once.
        Load_f = false;

        // GameObject.Find only sees active objects with this exact name; if either is missing or
        // has no Text component, the call on null throws and no tip is written.
        tips_title_text = GameObject.Find("tips_title_text").GetComponent<Text>();
        tips_text = GameObject.Find("tips_text").GetComponent<Text>();

        //ここでTipsテキストの更新
        int x = Random.Range(1, 13);
        // The int overload of Random.Range excludes its upper bound, so x is 1 to 12 with equal
        // chance; 12 has no case of its own and lands in default.
        switch (x)
        {
            case 1:
                tips_title_text.text = "Asry "+"アストリット=ベッカー" +" ";
                tips_text.text = "種族:亜人族猫族(変異)"
                + "\n" + "身長:139cm" + "\t" + "体重:＃＃kg" + "\t" + "性別:♀" + "\n"
                + "\n毛皮を持たずに生まれた変異種。"
                + "\n人間族が嫌いな亜人族は多く、"
                + "\n亜人族から見た目で敬遠されがち。";
                break;
            case 2:
                tips_title_text.text = "SP　-スペシャルスキル -";
                tips_text.text = "敵に与えたダメージ、敵から受けたダメージと"
                + "\n同じ数値だけSPが上昇する。"
                + "\nその溜まったSPを一定数消費して繰り出す、"
                + "\n特別なスキル。SP攻撃自体も"
                + "\n加算されていくため、ダメージがコストを"
                + "\n上回った時、連続で撃ち続けることができる。";
                break;
            case 3:
                tips_title_text.text = "Experience";
                tips_text.text = "エネルギーの一種。あらゆる生命体が獲得し、"
                + "\n「EXP」と呼ばる。新たな能力の発現を促す。"
                + "\nいかなる手段でも存在を感じることはできず、"
                + "\nいつの間にか得られている。"
                + "\n未解明な部分が多いエネルギーだが、"
                + "\nGoldを錬金術の応用でExperienceに"
                + "\n変換させることに成功した。";
                break;
            case 4:
                tips_title_text.text = "貫通攻撃";
                tips_text.text = "物理攻撃と魔法攻撃の両方の特性を持つ。"
                + "\n様々な原理があるが、基本的に武器に魔力を"
                + "\n付与することで敵の装甲を無視して攻撃する"
                + "\n方法が貫通攻撃に分類される。性質上あらゆる"
                + "\n物、エネルギーに干渉することができる。"
                + "\nしかし、世界には例外が存在することを"
                + "\n常に忘れてはならない。";
                break;
            case 5:
                tips_title_text.text = "人間族";
                tips_text.text = "この世界に最も多く存在する種族。好奇心が"
                + "\n強く、世界の仕組みを解明しようとする。"
                + "\n強い意志や志を持った者が多いが、"
                + "\n自己中心的で、同族で争うことも多い。"
                + "\n種族の命名や分類は人間族が行っているため、"
                + "\n種族名で呼ばれることに嫌悪感を抱く者も居る。";
                break;
            case 6:
                tips_title_text.text = "亜人族";
                tips_text.text = "人間族と似た骨格を持つ有機生物種族。"
                + "\n亜人族の中でもさらに細分化し、猫族、兎族、"
                + "\n鬼族など存在する。"
                + "\n毛皮を持った人型の生物はとりあえず"
                + "\n亜人族に分類される。";
                break;
            case 7:
                tips_title_text.text = "モンスター";
                tips_text.text = "人間族にとって不利益な生物の総称。"
                + "\n害獣、害虫などと呼ばれることもある。"
                + "\nモンスターを駆逐する依頼は"
                + "\n大抵どこの街にでもあり、これをこなして賞金を"
                + "\n稼いで暮らす「ハンター」という職業がある。"
                + "\nアストリットも職業はハンターにあたる。";
                break;
            case 8:
                tips_title_text.text = "機械族";
                tips_text.text = "石や金属などで体を構成させた無機生物族。"
                + "\n機械族の中でも細分化し、ゴーレム族、"
                + "\nヒューマノイド族などが存在する。"
                + "\n人間族に近い容姿のヒューマノイド族は"
                + "\n数が少なく、人間族が研究対象として見ている。";
                break;
            // Cases 7 and 9 write the same entry, so this tip comes up for 2 of the 12 possible
            // values.
            case 9:
                tips_title_text.text = "モンスター";
                tips_text.text = "人間族にとって不利益な生物の総称。"
                + "\n害獣、害虫などと呼ばれることもある。"
                + "\nモンスターを駆逐する依頼は"
                + "\n大抵どこの街にでもあり、これをこなして賞金を"
                + "\n稼いで暮らす「ハンター」という職業がある。"
                + "\nアストリットも職業はハンターにあたる。";
                break;
            case 10:
                tips_title_text.text = "物理と魔法";
                tips_text.text = "物理攻撃=物体を当てる攻撃"
                + "\n魔法攻撃=エネルギーを当てる攻撃"
                + "\n魔法の方が扱いが難しく、魔法防御力が"
                + "\n低い生物が多い。強力な魔法使いは"
                + "\n戦いにおいて有利になりやすい。";
                break;
            case 11:
                tips_title_text.text = "先制力";
                tips_text.text = "先に動く力を示す能力値。"
                + "\n瞬発力、観察力などが必要になる。"
                + "\n先に動ける分被弾する数が減るため、"
                + "\nギリギリの戦いでは先制力が勝敗を分ける。"
                + "\n\n(同じ数値の場合、敵が先行する)";
                break;
            // Reached only when x is 12.
            default:
                tips_title_text.text = "Gold";
                tips_text.text = "ゴールド。すなわち通貨。";
                break;
        }
    }
}
