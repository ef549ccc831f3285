/*
 * Runs the shop screen, with gold and item counts kept in PlayerPrefs. Each price button stores a
 * pending purchase as a price in loss_g and an item code in item_No, then opens the safe_view
 * confirmation panel. Ok_button checks the saved gold against that price. On success it deducts
 * the gold and either adds experience or increments one item counter; No_button just closes the
 * panel. Item_view toggles a separate inventory panel that shows the six counters. Its open state
 * is kept in flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class shop_data : MonoBehaviour
{
    /// <summary>
    /// Both panels are found in Start while active, then hidden; the kept references are the only
    /// way to re-show them, since Find skips inactive objects.
    /// </summary>
    GameObject got_view;
    GameObject safe_view;
    bool flag = false;
    Text gold_text;

    /// <summary>
    /// Set by the most recent price button and read by Ok_button; they are not cleared after a
    /// purchase or cancel.
    /// </summary>
    int loss_g;
    int item_No;

    AudioSource gold;
    AudioSource ok;
    AudioSource no;

    void Start()
    {
        got_view = GameObject.Find("got_view");
        got_view.gameObject.SetActive(false);
        safe_view = GameObject.Find("safe_view");
        safe_view.gameObject.SetActive(false);
        gold_text = GameObject.Find("gold_text").GetComponent<Text>();
        // The int is joined to the suffix, so 350 saved gold shows "350Gold"; a missing key reads
        // as 0.
        gold_text.text = PlayerPrefs.GetInt("gold") + "Gold";
        gold = GameObject.Find("SE_gold").GetComponent<AudioSource>();
        ok = GameObject.Find("SE_ok").GetComponent<AudioSource>();
        no = GameObject.Find("SE_no").GetComponent<AudioSource>();
    }

    public void Item_view()
    {
        ok.PlayOneShot(ok.clip);
        Text item_button_text = GameObject.Find("item_button_text").GetComponent<Text>();
        // flag false means the panel is closed, so this branch opens it and fills the counts.
        if(!flag)
        {
            got_view.gameObject.SetActive(true);
            item_button_text.text = "とじる";
            flag = true;

            Text h_text= GameObject.Find("h_text").GetComponent<Text>();
            // Counts are read only when the panel opens, so purchases made while it stays open
            // show after it is closed and reopened.
            h_text.text = PlayerPrefs.GetInt("h_item") + "個\n" + PlayerPrefs.GetInt("hs_item") + "個\n" + PlayerPrefs.GetInt("hh_item") + "個";

            Text m_text = GameObject.Find("m_text").GetComponent<Text>();
            m_text.text = PlayerPrefs.GetInt("m_item") + "個\n" + PlayerPrefs.GetInt("ms_item") + "個\n" + PlayerPrefs.GetInt("mh_item") + "個";
        }
        else
        {
            got_view.gameObject.SetActive(false);
            item_button_text.text = "もちもの";
            flag = false;
        }
    }

    public void Exp_button()
    {
        ok.PlayOneShot(ok.clip);
        safe_view.gameObject.SetActive(true);
        Text loss_g_text = GameObject.Find("loss_g_text").GetComponent<Text>();
        // Prices and codes across the buttons: Exp 1000/0, H 200/1, M 200/2, Hs 500/3, Ms 500/4,
        // Hh 1200/5, Mh 1200/6.
        loss_g_text.text = "1000Gold消費";
        loss_g = 1000;
        item_No = 0;
    }

    public void H_button()
    {
        ok.PlayOneShot(ok.clip);
        safe_view.gameObject.SetActive(true);
        Text loss_g_text = GameObject.Find("loss_g_text").GetComponent<Text>();
        loss_g_text.text = "200Gold消費";
        loss_g = 200;
        item_No = 1;
    }

    public void M_button()
    {
        ok.PlayOneShot(ok.clip);
        safe_view.gameObject.SetActive(true);
        Text loss_g_text = GameObject.Find("loss_g_text").GetComponent<Text>();
        loss_g_text.text = "200Gold消費";
        loss_g = 200;
        item_No = 2;
    }

    public void Hs_button()
    {
        ok.PlayOneShot(ok.clip);
        safe_view.gameObject.SetActive(true);
        Text loss_g_text = GameObject.Find("loss_g_text").GetComponent<Text>();
        loss_g_text.text = "500Gold消費";
        loss_g = 500;
        item_No = 3;
    }

    public void Ms_button()
    {
        ok.PlayOneShot(ok.clip);
        safe_view.gameObject.SetActive(true);
        Text loss_g_text = GameObject.Find("loss_g_text").GetComponent<Text>();
        loss_g_text.text = "500Gold消費";
        loss_g = 500;
        item_No = 4;
    }

    public void Hh_button()
    {
        ok.PlayOneShot(ok.clip);
        safe_view.gameObject.SetActive(true);
        Text loss_g_text = GameObject.Find("loss_g_text").GetComponent<Text>();
        loss_g_text.text = "1200Gold消費";
        loss_g = 1200;
        item_No = 5;
    }

    public void Mh_button()
    {
        ok.PlayOneShot(ok.clip);
        safe_view.gameObject.SetActive(true);
        Text loss_g_text = GameObject.Find("loss_g_text").GetComponent<Text>();
        loss_g_text.text = "1200Gold消費";
        loss_g = 1200;
        item_No = 6;
    }

    /// <summary>
    /// Example: with 1300 gold and a pending Hh purchase (1200, code 5), gold becomes 100 and
    /// hh_item rises by one.
    /// </summary>
    public void Ok_button()
    {
        int gold_i = PlayerPrefs.GetInt("gold");
        // The comparison is inclusive, so exactly 200 gold buys a 200 item and leaves 0.
        if (gold_i >= loss_g)
        {
            gold.PlayOneShot(gold.clip);
            // The panel closes only on success; on failure it stays open with the same pending
            // purchase.
            safe_view.gameObject.SetActive(false);
            // Gold is deducted before the switch, so the charge applies whatever item_No holds.
            gold_i = gold_i - loss_g;
            PlayerPrefs.SetInt("gold", gold_i);
            gold_text.text = PlayerPrefs.GetInt("gold") + "Gold";
            int item_i;

            switch (item_No)
            {
                // Code 0 adds 700 to the saved exp instead of counting an item.
                case 0: //経験値アイテム
                    int exp_i = PlayerPrefs.GetInt("exp");
                    exp_i = exp_i + 700;
                    PlayerPrefs.SetInt("exp", exp_i);
                    break;
                // These keys must match the ones Item_view reads, or bought items would not show
                // in the inventory.
                case 1: //回復アイテム
                    item_i = PlayerPrefs.GetInt("h_item");
                    item_i++;
                    PlayerPrefs.SetInt("h_item", item_i);
                    break;
                case 2: //魔力回復アイテム
                    item_i = PlayerPrefs.GetInt("m_item");
                    item_i++;
                    PlayerPrefs.SetInt("m_item", item_i);
                    break;
                case 3:
                    item_i = PlayerPrefs.GetInt("hs_item");
                    item_i++;
                    PlayerPrefs.SetInt("hs_item", item_i);
                    break;
                case 4:
                    item_i = PlayerPrefs.GetInt("ms_item");
                    item_i++;
                    PlayerPrefs.SetInt("ms_item", item_i);
                    break;
                case 5:
                    item_i = PlayerPrefs.GetInt("hh_item");
                    item_i++;
                    PlayerPrefs.SetInt("hh_item", item_i);
                    break;
                case 6:
                    item_i = PlayerPrefs.GetInt("mh_item");
                    item_i++;
                    PlayerPrefs.SetInt("mh_item", item_i);
                    break;
                default:
                    break;
            }
        }
        else
        {
            // Not enough gold: only the refusal sound plays, and nothing is saved.
            no.PlayOneShot(no.clip);
        }

    }

    public void No_button()
    {
        no.PlayOneShot(no.clip);
        // Leaves loss_g and item_No as they were; the next price button overwrites them.
        safe_view.gameObject.SetActive(false);
    }
}
