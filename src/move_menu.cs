/*
 * Shows the loading overlay, then opens the menu for a save that has reached scenario 1, and
 * otherwise the message scene with the tutorial.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class move_menu : MonoBehaviour
{
    public GameObject NowLoading;



    public void SceneLoad()
    {
        NowLoading.gameObject.SetActive(true);


        if (PlayerPrefs.GetInt("scenario") >= 1)
        {
            SceneManager.LoadScene("menu");
        }
        else
        {
            SceneManager.LoadScene("message");
        }

    }
}
