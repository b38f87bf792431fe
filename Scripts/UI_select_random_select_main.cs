/*
 * Builds the random-mode stage list after a type has been chosen. SetObject is called from the
 * type panel's click handler. It rescans the slot objects into buttons and name-matched text
 * lists, sets the title, and shows each slot whose index UIManager reports as a stage. Each shown
 * slot gets its level, sponsor and letter-count labels from UIManager.stage_Word_stage_levels. A
 * click passes the slot index to UIManager.SetStageSetting and then starts the random-mode
 * message.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UI_select_random_select_main : MonoBehaviour
{
    [SerializeField]
    List<Button> select_buttons = new List<Button>();

    /// <summary>
    /// Holds direct children named "LvText". As with the sponsor and moji lists, index i lines up
    /// with slot i only when each slot has exactly one such child.
    /// </summary>
    List<Text> select_LvTexts = new List<Text>();

    List<Text> select_mojiTexts = new List<Text>();

    [SerializeField]
    List<Text> select_SponnserTexts = new List<Text>();

    [SerializeField]
    Text title_text;

    [SerializeField]
    GameObject[] select_objects;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// ボタン情報の取得
    /// </summary>
    public void SetObject()
    {
        select_buttons.Clear();

        select_SponnserTexts.Clear();
        select_LvTexts.Clear();
        select_mojiTexts.Clear();

        foreach (GameObject select_object in select_objects)
        {
            foreach (Transform t in select_object.transform)
            {
                if (t.GetComponent<Button>() != null)
                {
                    select_buttons.Add(t.GetComponent<Button>());
                }

                // Text children are sorted by their exact name, so a Text with any other name is
                // not collected at all.
                if (t.GetComponent<Text>() != null && t.name == "SponnserText")
                {
                    select_SponnserTexts.Add(t.GetComponent<Text>());
                }

                if (t.GetComponent<Text>() != null && t.name == "LvText")
                {
                    select_LvTexts.Add(t.GetComponent<Text>());
                }

                if (t.GetComponent<Text>() != null && t.name == "mojiText")
                {
                    select_mojiTexts.Add(t.GetComponent<Text>());
                }
            }
        }

        title_text.text = UIManager.GetRandomStageText_jp();
        SetSelectButton();
    }

    /// <summary>
    /// ボタンの切り替え
    /// </summary>
    private void SetSelectButton()
    {
        int int_button_number = 0;
        foreach (GameObject select in select_objects)
        {
            SetSelectButtonUnActive(select, int_button_number);
            // Hiding every slot before showing it means that after a type change only the indexes
            // UIManager reports stay visible.
            if (UIManager.GetBoolTypeStageNumber(int_button_number))
            {
                SetSelectButtonActive(select, int_button_number);
            }
            int_button_number++;
        }
    }

    /// <summary>
    /// ボタンの表示処理
    /// </summary>
    /// <param name="select_object">ボタン</param>
    /// <param name="int_button_number">ボタン番号</param>
    private void SetSelectButtonActive(GameObject select_object, int int_button_number)
    {
        //ボタン情報
        select_object.SetActive(true);

        // Row i of stage_Word_stage_levels feeds slot i: element 0 gets an "Lv" suffix, element 4
        // goes to the sponsor label unchanged, and element 1 is shown only as its character count.
        select_LvTexts[int_button_number].text = UIManager.stage_Word_stage_levels[int_button_number][0] + "Lv";

        select_SponnserTexts[int_button_number].text = UIManager.stage_Word_stage_levels[int_button_number][4];

        // Example: if element 1 is a five-character string, the label reads "5文字".
        select_mojiTexts[int_button_number].text = UIManager.stage_Word_stage_levels[int_button_number][1].Length + "文字";

        //クリアマーク
        SetOpenKanryo(select_object, UIManager.GetStageClearNumber(int_button_number));

        //ボタンを押した時のステージ数受け取りための準備
        int int_number = int_button_number;

        //ボタンを押したとき
        if (UIManager.Now_type != null)
        {
            select_buttons[int_button_number].onClick.RemoveAllListeners();
        }
        // Listeners run in the order they are added, so the stage is stored before the message
        // call.
        select_buttons[int_button_number].onClick.AddListener(() => SetStageInfo(int_number));

        select_buttons[int_button_number].onClick.AddListener(() => SetMessage());
    }

    /// <summary>
    /// ボタンの非表示処理
    /// </summary>
    /// <param name="select_object">ボタン</param>
    /// <param name="int_button_number">ボタン番号</param>
    private void SetSelectButtonUnActive(GameObject select_object, int int_button_number)
    {
        select_object.SetActive(false);
    }

    /// <summary>
    /// Toggles every grandchild of the slot, the same way as the type panel, so the clear mark
    /// follows the stage's clear flag.
    /// </summary>
    private void SetOpenKanryo(GameObject select_object, bool open)
    {
        foreach (Transform select_child in select_object.transform)
        {
            if (0 < select_child.childCount)
            {
                foreach (Transform select_cchild in select_child)
                {
                    if (open)
                    {
                        select_cchild.gameObject.SetActive(true);
                    }
                    else
                    {
                        select_cchild.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    //------------------------------以下採用------------------------------

    /// <summary>
    /// 袋の設定
    /// </summary>
    /// <param name="num">任意のシート番号</param>
    public void SetStageInfo(int num)
    {
        // Forwards the clicked slot index to UIManager unchanged.
        UIManager.SetStageSetting(num);
    }

    /// <summary>
    /// Voiceメッセージの設定
    /// </summary>
    public void SetMessage()
    {
        UIManager.SetMessageRandomStart();
    }
}
