/*
 * Lets the player pick one of four skills for the C slot and shows the choice on screen. Start
 * must run first, because it finds the name label, the info label and the "SE_skill" audio source
 * by object name. Each skill method plays that sound, saves power, cost and name to PlayerPrefs
 * under "C", "C_cost" and "C_skil_name", then reads the saved values back into the labels. A later
 * pick replaces an earlier one, because the keys are the same.
 */
using UnityEngine;
using UnityEngine.UI;

public class C_skill_data : MonoBehaviour
{
    AudioSource skill;

    Text C_skill_name;
    Text C_info;

    // Start is called before the first frame update
    void Start()
    {
        C_skill_name = GameObject.Find("C_skill_name").GetComponent<Text>();
        C_info = GameObject.Find("C_info").GetComponent<Text>();

        skill = GameObject.Find("SE_skill").GetComponent<AudioSource>();
    }
    public void C1_skill()
    {
        skill.PlayOneShot(skill.clip);

        // Power, cost and name are fixed per method: 25/5, 55/25, 80/55 and 200/180.
        PlayerPrefs.SetInt("C", 25);
        PlayerPrefs.SetInt("C_cost", 5);
        PlayerPrefs.SetString("C_skil_name", "ブルースパーク");

        C_skill_name.text = PlayerPrefs.GetString("C_skil_name");
        // The values are read back from PlayerPrefs rather than from the literals, so the label
        // shows exactly what was saved.
        C_info.text = "威力:" + PlayerPrefs.GetInt("C").ToString() + "\n消費:" + PlayerPrefs.GetInt("C_cost").ToString();
    }
    public void C2_skill()
    {
        skill.PlayOneShot(skill.clip);

        PlayerPrefs.SetInt("C", 55);
        PlayerPrefs.SetInt("C_cost", 25);
        PlayerPrefs.SetString("C_skil_name", "サンダーショット");

        C_skill_name.text = PlayerPrefs.GetString("C_skil_name");
        C_info.text = "威力:" + PlayerPrefs.GetInt("C").ToString() + "\n消費:" + PlayerPrefs.GetInt("C_cost").ToString();
    }
    public void C3_skill()
    {
        skill.PlayOneShot(skill.clip);

        PlayerPrefs.SetInt("C", 80);
        PlayerPrefs.SetInt("C_cost", 55);
        PlayerPrefs.SetString("C_skil_name", "ボルティックソード");

        C_skill_name.text = PlayerPrefs.GetString("C_skil_name");
        C_info.text = "威力:" + PlayerPrefs.GetInt("C").ToString() + "\n消費:" + PlayerPrefs.GetInt("C_cost").ToString();
    }
    public void C4_skill()
    {
        skill.PlayOneShot(skill.clip);

        PlayerPrefs.SetInt("C", 200);
        PlayerPrefs.SetInt("C_cost", 180);
        PlayerPrefs.SetString("C_skil_name", "ドラゴンシュート");

        C_skill_name.text = PlayerPrefs.GetString("C_skil_name");
        C_info.text = "威力:" + PlayerPrefs.GetInt("C").ToString() + "\n消費:" + PlayerPrefs.GetInt("C_cost").ToString();
    }
}
