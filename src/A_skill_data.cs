/*
 * Lets the player pick one of four skills for the A slot and shows the choice on screen. Start
 * looks up the two labels and the shared sound source by object name, so it must run before any
 * skill method is called. Each skill method plays the sound, writes the power, cost and name to
 * PlayerPrefs under "A", "A_cost" and "A_skil_name", then reads them back to fill both labels.
 * Each call overwrites the last one, so the most recent pick is what gets saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class A_skill_data : MonoBehaviour
{
    /// <summary>
    /// Shared by all four methods, which play its own assigned clip through PlayOneShot.
    /// </summary>
    AudioSource skill;

    Text A_skill_name;
    Text A_info;

    // Start is called before the first frame update
    void Start()
    {
        A_skill_name = GameObject.Find("A_skill_name").GetComponent<Text>();
        A_info = GameObject.Find("A_info").GetComponent<Text>();

        skill = GameObject.Find("SE_skill").GetComponent<AudioSource>();
    }

    public void A1_skill()
    {
        skill.PlayOneShot(skill.clip);

        PlayerPrefs.SetInt("A", 35);
        PlayerPrefs.SetInt("A_cost", 9);
        PlayerPrefs.SetString("A_skil_name", "スティング");
        A_skill_name.text = PlayerPrefs.GetString("A_skil_name");
        // The info label gets two lines, power then cost, e.g. A1_skill gives 35 on the first line
        // and 9 on the second.
        A_info.text = "威力:" + PlayerPrefs.GetInt("A").ToString() + "\n消費:" + PlayerPrefs.GetInt("A_cost").ToString();
    }
    public void A2_skill()
    {
        skill.PlayOneShot(skill.clip);

        PlayerPrefs.SetInt("A", 80);
        PlayerPrefs.SetInt("A_cost", 40);
        PlayerPrefs.SetString("A_skil_name", "クロススライス");
        A_skill_name.text = PlayerPrefs.GetString("A_skil_name");
        A_info.text = "威力:" + PlayerPrefs.GetInt("A").ToString() + "\n消費:" + PlayerPrefs.GetInt("A_cost").ToString();
    }
    public void A3_skill()
    {
        skill.PlayOneShot(skill.clip);

        PlayerPrefs.SetInt("A", 60);
        PlayerPrefs.SetInt("A_cost", 50);
        PlayerPrefs.SetString("A_skil_name", "ローズブレイカー");
        A_skill_name.text = PlayerPrefs.GetString("A_skil_name");
        A_info.text = "威力:" + PlayerPrefs.GetInt("A").ToString() + "\n消費:" + PlayerPrefs.GetInt("A_cost").ToString();
    }
    public void A4_skill()
    {
        skill.PlayOneShot(skill.clip);

        PlayerPrefs.SetInt("A", 100);
        PlayerPrefs.SetInt("A_cost", 70);
        PlayerPrefs.SetString("A_skil_name", "ゴールドスティング");
        A_skill_name.text = PlayerPrefs.GetString("A_skil_name");
        A_info.text = "威力:" + PlayerPrefs.GetInt("A").ToString() + "\n消費:" + PlayerPrefs.GetInt("A_cost").ToString();
    }
}
