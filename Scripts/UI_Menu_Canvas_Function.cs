/*
 * Shows the saved level and money, and after SetOpen plays a two-second shuffle. The open sound
 * plays and the money text shows GetCountRandom(7) every frame. When the time is up, the real
 * money and level are written back and the close sound plays.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UI_Menu_Canvas_Function : MonoBehaviour
{
    // レベル表示テキスト
    public Text Level_text;

    // お金表示テキスト
    public Text Money_text;

    // 開く音
    public AudioClip open;

    // 閉じる音
    public AudioClip close;

    float timelimit = 2.0f;
    float time = 0.0f;
    bool bool_random;

    AudioSource audioSource;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        Level_text.text = SaveDataManager.GetPlayLevel().ToString();
        Money_text.text = SaveDataManager.GetPlayMoney().ToString("#,0");
    }

    public void SetOpen()
    {
        // Resetting the timer means a second SetOpen during a shuffle runs a full two seconds from
        // that call.
        time = 0;
        audioSource.PlayOneShot(open);
        bool_random = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (bool_random)
        {
            time += Time.deltaTime;
            if (time > timelimit)
            {
                time = 0;
                bool_random = false;
                // The level text is refreshed only here, so a level raised by SetYesLevelUp
                // appears when the shuffle ends.
                Money_text.text = SaveDataManager.GetPlayMoney().ToString("#,0");
                audioSource.PlayOneShot(close);
                Level_text.text = SaveDataManager.GetPlayLevel().ToString();
            }
            else
            {
                Money_text.text = SaveDataManager.GetCountRandom(7);
            }
        }
        else
        {
        }
    }
}
