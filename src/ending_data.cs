/*
 * Shows up to four ending text pages one at a time, then changes scene. Start sets Loading.Load_f,
 * labels the loader, hides every child of "text_parent" and shows the first one. Each Next call
 * moves on one page. Once the last page is reached, the next call shows the NowLoading overlay and
 * loads the next scene. Only a scenario value of 6 advances the story: it becomes 7, use_stage
 * becomes 5, and "result" loads. Any other value goes to "menu".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ending_data : MonoBehaviour
{
    GameObject NowLoading;
    int count;
    /// <summary>
    /// Start fills one slot per child, and Next walks slots 0 to 3, so text_parent is expected to
    /// have four children.
    /// </summary>
    GameObject[] texts = new GameObject[4];

    // Start is called before the first frame update
    void Start()
    {
        Loading.Load_f = true;

        //テキスト設定
        Text st = GameObject.Find("load_text").GetComponent<Text>();
        st.text = "Touch Start";

        //テキスト非表示
        GameObject text_parent = GameObject.Find("text_parent");
        for (int i = 0; i < text_parent.transform.childCount; i++)
        {
            texts[i] = text_parent.transform.GetChild(i).gameObject;
            texts[i].gameObject.SetActive(false);
        }
        texts[0].gameObject.SetActive(true);

        //Now_Loading
        NowLoading = GameObject.Find("NowLoading");
        NowLoading.gameObject.SetActive(false);
    }
    public void Next()
    {
        // Three calls move count from 0 to 3, and the fourth call takes the else branch.
        if(count < 3)
        {
            texts[count].gameObject.SetActive(false);
            count++;
            texts[count].gameObject.SetActive(true);
        }
        else
        {
            //NowLoading
            NowLoading.gameObject.SetActive(true);
            if (PlayerPrefs.GetInt("scenario") == 6)
            {
                //シナリオをフラグを７へ
                PlayerPrefs.SetInt("scenario", 7);
                PlayerPrefs.SetInt("use_stage", 5);

                SceneManager.LoadScene("result");
            }
            else
            {
                SceneManager.LoadScene("menu");
            }
        }
    }
}
