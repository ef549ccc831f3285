/*
 * Drives a two-step save-wipe dialog. Start hides both windows, Deleate_button opens the
 * confirmation, No_button closes it, and Yes_button erases every PlayerPrefs key before showing a
 * notice window that Ok_button closes.
 */
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

public class _delete_ : MonoBehaviour
{
    GameObject info1;
    GameObject info2;

    // Start is called before the first frame update
    void Start()
    {
        info1 = GameObject.Find("info_window");
        info2 = GameObject.Find("info_window2");
        info1.gameObject.SetActive(false);
        info2.gameObject.SetActive(false);
    }
    public void Deleate_button()
    {
        info1.gameObject.SetActive(true);
    }
    public void No_button()
    {
        info1.gameObject.SetActive(false);
    }
    public void Yes_button()
    {
        info1.gameObject.SetActive(false);
        PlayerPrefs.DeleteAll();
        info2.gameObject.SetActive(true);
    }
    public void Ok_button()
    {
        info2.gameObject.SetActive(false);
    }
    public void debug()
    {
        // Erases all saved keys at once, with no confirmation window shown.
        PlayerPrefs.DeleteAll();
    }
}
