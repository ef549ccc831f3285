using UnityEngine;
using UnityEngine.UI;

public class _get_button : MonoBehaviour
{
    public void Get_exp()
    {
        // A missing "gold" key reads as 0, so nothing changes.
        int gold_data = PlayerPrefs.GetInt("gold");
        PlayerPrefs.SetInt("gold", 0);
        // All the gold is spent, and twice its amount is added to the experience, e.g. 150 gold
        // and 20 exp give 0 gold and 320 exp.
        PlayerPrefs.SetInt("exp", PlayerPrefs.GetInt("exp") + gold_data + gold_data);
    }
}
