/*
 * Handles the special-skill choice on the skill screen. Each of the four public methods writes one
 * fixed set of values for the chosen skill into PlayerPrefs: an SP_atk kind, the power under "SP",
 * the "SP_cost" and the name under "SP_skil_name". It then reads those keys back to refresh two
 * labels. skill_data.Start reads the same three display keys, so the choice survives into later
 * visits of the screen. Start must run first, because it fills the label and sound references that
 * every method uses.
 */
using UnityEngine;
using UnityEngine.UI;

public class SP_skill_data : MonoBehaviour
{
    /// <summary>
    /// Filled by Start through GameObject.Find, which only finds active objects, so these objects
    /// must be active when the scene starts.
    /// </summary>
    AudioSource skill;
    Text SP_skill_name;
    Text SP_info; 

    void Start()
    {
        SP_skill_name = GameObject.Find("SP_skill_name").GetComponent<Text>();
        SP_info = GameObject.Find("SP_info").GetComponent<Text>();
        skill = GameObject.Find("SE_skill").GetComponent<AudioSource>();
    }

    public void SP1_skill()
    {
        skill.PlayOneShot(skill.clip);
        // The key spelling "SP_skil_name" below must match the readers in skill_data, or the label
        // there shows an empty string.
        PlayerPrefs.SetInt("SP_atk", 1);
        PlayerPrefs.SetInt("SP", 85);
        PlayerPrefs.SetInt("SP_cost", 185);
        PlayerPrefs.SetString("SP_skil_name", "ジェットスティング");
        // Reading back from PlayerPrefs instead of using the literal keeps this label equal to
        // what is stored.
        SP_skill_name.text =PlayerPrefs.GetString("SP_skil_name");
        // For SP1_skill this yields "威力:85 消費:185".
        SP_info.text = "威力:" + PlayerPrefs.GetInt("SP").ToString() + " 消費:" + PlayerPrefs.GetInt("SP_cost").ToString();
    }

    /// <summary>
    /// Same steps as SP1_skill with SP_atk 2, power 200, cost 400.
    /// </summary>
    public void SP2_skill()
    {
        skill.PlayOneShot(skill.clip);
        PlayerPrefs.SetInt("SP_atk", 2);
        PlayerPrefs.SetInt("SP", 200);
        PlayerPrefs.SetInt("SP_cost", 400);
        PlayerPrefs.SetString("SP_skil_name", "セイクリッドフォース");
        SP_skill_name.text = PlayerPrefs.GetString("SP_skil_name");
        SP_info.text = "威力:" + PlayerPrefs.GetInt("SP").ToString() + " 消費:" + PlayerPrefs.GetInt("SP_cost").ToString();
    }

    /// <summary>
    /// SP_atk 1, as in SP1_skill, but with power 150 and cost 440.
    /// </summary>
    public void SP3_skill()
    {
        skill.PlayOneShot(skill.clip);
        PlayerPrefs.SetInt("SP_atk", 1);
        PlayerPrefs.SetInt("SP", 150);
        PlayerPrefs.SetInt("SP_cost", 440);
        PlayerPrefs.SetString("SP_skil_name", "ドレインアーツ");
        SP_skill_name.text = PlayerPrefs.GetString("SP_skil_name");
        SP_info.text = "威力:" + PlayerPrefs.GetInt("SP").ToString() + " 消費:" + PlayerPrefs.GetInt("SP_cost").ToString();
    }   

    /// <summary>
    /// Same cost as SP2_skill (400), with higher power 250 and SP_atk 3.
    /// </summary>
    public void SP4_skill()
    {
        skill.PlayOneShot(skill.clip);
        PlayerPrefs.SetInt("SP_atk", 3);
        PlayerPrefs.SetInt("SP", 250);
        PlayerPrefs.SetInt("SP_cost", 400);
        PlayerPrefs.SetString("SP_skil_name", "流星突");
        SP_skill_name.text = PlayerPrefs.GetString("SP_skil_name");
        SP_info.text = "威力:" + PlayerPrefs.GetInt("SP").ToString() + " 消費:" + PlayerPrefs.GetInt("SP_cost").ToString();
    }
}
