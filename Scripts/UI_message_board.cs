/*
 * Shows the character's message one letter at a time, together with a character face.
 * phaseManager.message and phaseManager.charactor are the shared state. Other scripts change them,
 * including through SetStringResource and SetCharactor here. FixedUpdate notices a change by
 * comparing with its own copies, then clears the text or swaps the face and restarts the spawn
 * animation. Start picks the first message according to whether the tutorial is cleared, and sets
 * the default face.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_message_board : MonoBehaviour
{
    // テキスト管理
    Text text_message;
    Animator text_animetor;
    // メッセージ管理
    string message_string;
    int message_length;
    int message_number;

    // キャラクター画像管理
    Image image_charactor;
    Animator image_animetor;

    // キャラ画像取得
    Sprite chara_image;
    public Sprite toryo_image;
    public Sprite hugo_image;
    public Sprite madochi_image;

    // 時間計測
    float timelimit = 0.045f;
    float time = 0;


    // Start is called before the first frame update
    void Start()
    {
        text_message = gameObject.transform.Find("button_image_voice/Text").gameObject.GetComponent<Text>();
        text_animetor = gameObject.transform.Find("button_image_voice").gameObject.GetComponent<Animator>();
        image_charactor = gameObject.transform.Find("Image_face").gameObject.GetComponent<Image>();
        image_animetor = gameObject.transform.Find("Image_face").gameObject.GetComponent<Animator>();

        // 最初のメッセージ設定
        if (SaveDataManager.GetTutorialCleared())
        {
            phaseManager.SetStringResource("UI_standard_select");
        }
        else
        {
            phaseManager.SetStringResource("UI_standard_first_select");
        }
        // These copies let FixedUpdate tell when phaseManager.message is replaced. The board
        // starts empty and types this message from the first step.
        message_length = phaseManager.message.Length;
        message_string = phaseManager.message;

        // キャラクター画像設定
        phaseManager.charactor = toryo_image;
        image_charactor.sprite = phaseManager.charactor;
        chara_image = phaseManager.charactor;

        // メッセージを空にしておく
        text_message.text = string.Empty;
    }

    void FixedUpdate()
    {
        // 文章が変わったらメッセージを表示し直す
        if (message_string != phaseManager.message)
        {
            text_message.text = string.Empty;
            message_number = 0;
            message_string = phaseManager.message;
            message_length = message_string.Length;
            // The animation restarts from time 0 on layer 0 for every new message.
            text_animetor.Play("LogSpawn_animation", 0, 0);
        }
        // キャラクター画像アニメーション
        if (chara_image != phaseManager.charactor)
        {
            chara_image = phaseManager.charactor;
            image_charactor.sprite = phaseManager.charactor;
            image_animetor.Play("LogSpawn_animation", 0, 0);
        }
        // 文字の追加読み込み
        time += Time.deltaTime;
        // With a 0.02 s physics step, time reaches 0.06 on the third step and passes 0.045, so one
        // letter is added every three steps.
        if (time > timelimit)
        {
            if (message_number < message_length)
            {
                text_message.text += message_string[message_number];
                message_number += 1;
                time = 0;
            }
        }
    }

    /// <summary>
    /// 文章ファイルを設定
    /// </summary>
    public void SetStringResource(string resource_name)
    {
        phaseManager.SetStringResource(resource_name);
    }

    /// <summary>
    /// チャラクター変更
    /// </summary>
    /// <param name="charactor_name"></param>
    public void SetCharactor(string charactor_name)
    {
        switch (charactor_name)
        {
            case "toryo":
                phaseManager.charactor = toryo_image;
                break;
            case "hugo":
                phaseManager.charactor = hugo_image;
                break;
            // "madocchi" is the key for madochi_image; an unknown name falls back to the toryo
            // face.
            case "madocchi":
                phaseManager.charactor = madochi_image;
                break;
            default:
                phaseManager.charactor = toryo_image;
                break;
        }
    }
}
