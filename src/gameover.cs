using UnityEngine;
using UnityEngine.UI;

public class gameover : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Text gameover_text = GameObject.Find("gameover_text").GetComponent<Text>();
        // The checks are strict, so exactly 0 HP or 0 MP matches neither branch and the label
        // keeps its scene text. HP takes precedence when both are negative.
        if(PlayerPrefs.GetFloat("now_hp") < 0)
        {
            gameover_text.text = "HPがなくなった";
        }else if(PlayerPrefs.GetFloat("now_mp") < 0)
        {
            gameover_text.text = "MPがなくなった";
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
