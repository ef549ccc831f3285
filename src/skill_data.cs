/*
 * Builds the skill screen from saved player data. Start collects the entries of three skill lists
 * and hides those beyond a count that Lv_c derives from the saved level. It hides the three detail
 * views and the close button, then fills the status and current-skill labels from PlayerPrefs. The
 * special-skill keys come from SP_skill_data. Each skill button shows its view together with the
 * close button, and Close_button hides all of them at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class skill_data : MonoBehaviour
{
    GameObject A_view;
    GameObject C_view;
    GameObject SP_view;
    GameObject close_button;

    AudioSource ok;

    /// <summary>
    /// Fixed at 10 slots, so each container may hold at most 10 children.
    /// </summary>
    GameObject[] A_content = new GameObject[10];
    GameObject[] C_content = new GameObject[10];
    GameObject[] SP_content = new GameObject[10];

    void Start()
    {
        GameObject A_content_objects = GameObject.Find("A_content");
        GameObject C_content_objects = GameObject.Find("C_content");
        GameObject SP_content_objects = GameObject.Find("SP_content");
        // The bound comes from A_content only, so the C and SP containers need at least as many
        // children.
        for (int i = 0; i < A_content_objects.transform.childCount; i++)
        {
            A_content[i] = A_content_objects.transform.GetChild(i).gameObject;
            C_content[i] = C_content_objects.transform.GetChild(i).gameObject;
            SP_content[i] = SP_content_objects.transform.GetChild(i).gameObject;
        }
        // Example: saved Lv 5 gives 2 from Lv_c, so entries 0 and 1 stay visible and entries 2
        // onward are hidden in all three lists; if Lv_c's result reaches the child count, nothing
        // is hidden.
        for (int i = Lv_c(PlayerPrefs.GetInt("Lv")); i < A_content_objects.transform.childCount; i++)
        {
            A_content[i].gameObject.SetActive(false);
            C_content[i].gameObject.SetActive(false);
            SP_content[i].gameObject.SetActive(false);
        }
        // The containers were found above, before the views are deactivated here; GameObject.Find
        // skips inactive objects.
        A_view = GameObject.Find("A_view");
        A_view.gameObject.SetActive(false);
        C_view = GameObject.Find("C_view");
        C_view.gameObject.SetActive(false);
        SP_view = GameObject.Find("SP_view");
        SP_view.gameObject.SetActive(false);
        close_button = GameObject.Find("close_button");
        close_button.gameObject.SetActive(false);

        Text Lv_text = GameObject.Find("Lv_text").GetComponent<Text>();
        // Shows the level and three base stats, each on its own line.
        Lv_text.text = "LV." + PlayerPrefs.GetInt("Lv") + "\n物理攻撃力:" + PlayerPrefs.GetInt("A_base") + "\n魔法攻撃力:" + PlayerPrefs.GetInt("C_base") + "\n　　先制力:" + PlayerPrefs.GetInt("S_base");

        Text A_skill_name = GameObject.Find("A_skill_name").GetComponent<Text>();
        Text A_info = GameObject.Find("A_info").GetComponent<Text>();
        A_skill_name.text = PlayerPrefs.GetString("A_skil_name");
        // The A and C info strings break the line between power and cost, while the SP string
        // below uses a space.
        A_info.text = "威力:" + PlayerPrefs.GetInt("A").ToString() + "\n消費:" + PlayerPrefs.GetInt("A_cost").ToString();

        Text C_skill_name = GameObject.Find("C_skill_name").GetComponent<Text>();
        Text C_info = GameObject.Find("C_info").GetComponent<Text>();
        C_skill_name.text = PlayerPrefs.GetString("C_skil_name");
        C_info.text = "威力:" + PlayerPrefs.GetInt("C").ToString() + "\n消費:" + PlayerPrefs.GetInt("C_cost").ToString();

        Text SP_skill_name = GameObject.Find("SP_skill_name").GetComponent<Text>();
        Text SP_info = GameObject.Find("SP_info").GetComponent<Text>();
        SP_skill_name.text = PlayerPrefs.GetString("SP_skil_name");
        // Shows the special skill last chosen through SP_skill_data, since it reads the same keys.
        SP_info.text = "威力:" + PlayerPrefs.GetInt("SP").ToString() + " 消費:" + PlayerPrefs.GetInt("SP_cost").ToString();

        ok = GameObject.Find("SE_ok").GetComponent<AudioSource>();
    }

    public void A_skill_button()
    {
        ok.PlayOneShot(ok.clip);
        // Views are not exclusive: opening another one leaves this one active until Close_button.
        A_view.gameObject.SetActive(true);
        close_button.gameObject.SetActive(true);
    }
    public void C_skill_button()
    {
        ok.PlayOneShot(ok.clip);
        C_view.gameObject.SetActive(true);
        close_button.gameObject.SetActive(true);
    }
    public void SP_skill_button()
    {
        ok.PlayOneShot(ok.clip);
        SP_view.gameObject.SetActive(true);
        close_button.gameObject.SetActive(true);
    }

    public void Close_button()
    {
        ok.PlayOneShot(ok.clip);
        // All three views are hidden together, whichever ones were open.
        A_view.gameObject.SetActive(false);
        C_view.gameObject.SetActive(false);
        SP_view.gameObject.SetActive(false);
        close_button.gameObject.SetActive(false);
    }

    /// <summary>
    /// Maps level to unlocked entry count: 0 (a fresh save) to 3 gives 1, 4-5 gives 2, 6-8 gives 3,
    /// anything else, including negative, gives 4.
    /// </summary>
    int Lv_c(int lv)
    {
        int re = 0;
        switch (lv)
        {
            case 0:
            case 1:
            case 2:
            case 3:
                re = 1;
                break;
            case 4:
            case 5:
                re = 2;
                break;
            case 6:
            case 7:
            case 8:
                re = 3;
                break;
            default:
                re = 4;
                break;
        }
        return re;
    }
}
