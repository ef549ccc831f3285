/*
 * Builds the home menu from saved PlayerPrefs values and sends its buttons to other scenes. Start
 * finds the UI by name, hides the scenario buttons under Content, and prints level, stats, gold
 * and EXP. It then re-enables one button per cleared scenario, with its saved rank and score.
 * Scenario buttons store use_stage before loading the message scene, which picks its script from
 * that key.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class menu_data : MonoBehaviour
{

    //プレイヤー情報表示。
    private Text Lv_text, abcds_text, g_exp_text, scenario_text;//レベルとかABCDの変数
    /// <summary>
    /// Toggled by Scenario_button; false means the list is closed, which is how Start leaves it.
    /// </summary>
    private bool flag;//シナリオボタンを押されたかのフラグ

    private GameObject scenario_view, NowLoading;

    private  AudioSource ok;//決定音

    public Text[] rank = new Text[10];//ランク表示の配列
    public Text[] score = new Text[10];//スコア表示の配列

    /// <summary>
    /// Slot i holds child i of Content; slot 0 is never filled because both loops start at 1.
    /// </summary>
    GameObject[] scenarios = new GameObject[13];//シナリオボタンの配列。

    // Use this for initialization
    void Start()
    {


        // GameObject.Find only returns active objects, so these two are looked up while still
        // active and are hidden only at the end of Start.
        scenario_view = GameObject.Find("scenario_view");
        NowLoading = GameObject.Find("NowLoading");

        scenario_text = GameObject.Find("scenario_text").GetComponent<Text>();//シナリオボタンの文字を取ってくる。

        Lv_text = GameObject.Find("Lv_text").GetComponent<Text>();
        abcds_text = GameObject.Find("abcds_text").GetComponent<Text>();
        g_exp_text = GameObject.Find("g_exp_text").GetComponent<Text>();

        //シナリオボタンを一旦falseにする。
        GameObject parentsObj = GameObject.Find("Content");//親obj。

        for (int i = 1; i < (parentsObj.transform.childCount); i++)
        {
            scenarios[i] = parentsObj.transform.GetChild(i).gameObject;//.gameObjectで配列の要素を見づらくならないように。
            scenarios[i].gameObject.SetActive(false);//false状態にする。
        }


        Lv_text.text = "LV." + PlayerPrefs.GetInt("Lv") + "\nHP:" + PlayerPrefs.GetFloat("HP") + "\nMP:" + PlayerPrefs.GetFloat("MP");//LVとHPとMPをString結合
        abcds_text.text = "物理攻撃力:" + PlayerPrefs.GetInt("A_base") + "\n物理防御力:" + PlayerPrefs.GetInt("B_base") + "\n魔法攻撃力:" + PlayerPrefs.GetInt("C_base") + "\n魔法防御力:" + PlayerPrefs.GetInt("D_base") + "\n　　先制力" + PlayerPrefs.GetInt("S_base");//ABCDSをString結合
        g_exp_text.text = PlayerPrefs.GetInt("gold")+ "Gold\n" + PlayerPrefs.GetInt("exp") +"EXP";//GoldとEXP



        // Example: a saved scenario of 3 gives 4, which enables buttons 1 to 3; a value of 6 or
        // more is capped at 7, which enables at most buttons 1 to 6.
        int unlock_end = PlayerPrefs.GetInt("scenario") + 1;

        if(unlock_end > 7)
        {
            unlock_end = 7;
        }


        for (int i = 1; i < unlock_end; i++)
        {
            //既にクリアーしているシナリオのみアクティブにする。最初の要素は対象外なのでi=1から始まっている。
            scenarios[i].gameObject.SetActive(true);

            string buff = "rank_" + i;

            // Ranks and scores are shown only for stages 1 to 5, into array slot i - 1, so button
            // 6 is enabled without a rank or score.
            if (i < 6)
            {
                rank[i - 1].text = PlayerPrefs.GetString(buff) + "";
                buff = "score_" + i;
                score[i - 1].text = PlayerPrefs.GetInt(buff) + "";
            }

        }

        ok = GameObject.Find("SE_ok").GetComponent<AudioSource>();

        scenario_view.gameObject.SetActive(false);
        NowLoading.gameObject.SetActive(false);

    }

    public void Scenario_button()
    {
        ok.PlayOneShot(ok.clip);
        // Each press plays the confirm sound, then opens or closes the list and swaps the button
        // label to match.
        if (flag == false)
        {
            scenario_view.gameObject.SetActive(true);
            scenario_text.text = "トジル";

            flag = true;
        }
        else
        {

            scenario_view.gameObject.SetActive(false);
            scenario_text.text = "シナリオ";

            flag = false;
        }
    }

    public void Shop_button()
    {

        // The loading overlay is switched on before the scene change is requested.
        NowLoading.gameObject.SetActive(true);
        SceneManager.LoadScene("shop");


    }

    public void Skill_button()
    {

        NowLoading.gameObject.SetActive(true);
        SceneManager.LoadScene("skill");


    }

    public void Exp_button()
    {

        NowLoading.gameObject.SetActive(true);
        SceneManager.LoadScene("exp");


    }

    //ロードする順番が正しくないと　message内のif文の値が張るから順番を間違えないように↓

    public void SceneLoad0()
    {
        // use_stage selects the script and portraits in message.Start and the next scene in
        // message.SceneLoad; 0 is the tutorial, which returns to this menu.
        PlayerPrefs.SetInt("use_stage", 0);
        NowLoading.gameObject.SetActive(true);
        SceneManager.LoadScene("message");
    }

    public void SceneLoad1()
    {
        PlayerPrefs.SetInt("use_stage", 1);
        NowLoading.gameObject.SetActive(true);
        SceneManager.LoadScene("message");
    }

    public void SceneLoad2()
    {
        PlayerPrefs.SetInt("use_stage", 2);
        NowLoading.gameObject.SetActive(true);
        SceneManager.LoadScene("message");
    }

    public void SceneLoad3()
    {
        PlayerPrefs.SetInt("use_stage", 3);
        NowLoading.gameObject.SetActive(true);
        SceneManager.LoadScene("message");
    }

    public void SceneLoad4()
    {
        PlayerPrefs.SetInt("use_stage", 4);
        NowLoading.gameObject.SetActive(true);
        SceneManager.LoadScene("message");
    }

    public void SceneLoad5()
    {
        PlayerPrefs.SetInt("use_stage", 5);
        NowLoading.gameObject.SetActive(true);
        SceneManager.LoadScene("message");
    }

    public void SceneLoadED()
    {
        // A value of 6 makes message.SceneLoad open the ending scene instead of the stage scene.
        PlayerPrefs.SetInt("use_stage", 6);
        NowLoading.gameObject.SetActive(true);
        SceneManager.LoadScene("message");
    }
}
