using UnityEngine;
using UnityEngine.UI;

public class _get_button : MonoBehaviour
{
    public void Get_exp()
    {
        // A missing "gold" key reads as 0, so both values stay 0.
        int gold_data = PlayerPrefs.GetInt("gold");
        PlayerPrefs.SetInt("gold", gold_data + gold_data);
        // Experience is set, not added: it becomes the new gold total, e.g. 150 gold gives 300
        // gold and 300 exp.
        PlayerPrefs.SetInt("exp", gold_data + gold_data);
    }
}
