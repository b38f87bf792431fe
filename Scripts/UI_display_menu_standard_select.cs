/*
 * Fills the level-select buttons named child_name+N with names and block captions from
 * semicolon-separated text resources. These come from the sample folder when configManager marks a
 * sample game. Each button's button_image_block child is collected. Unlock rules then either hide
 * the block or enable its Animator as the player's level passes thresholds in
 * StageManager.stage_auto_difficulty. open_text_name decides which rule set applies, and Update
 * reapplies it whenever the level changes outside sample games.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_display_menu_standard_select : MonoBehaviour
{
    string[] string_array_blocked;
    string[] string_array_stagename;
    /// <summary>
    /// level_ is the last play level applied; Update compares against it.
    /// </summary>
    int level_;
    //------パーツ---------
    string child_name = "button_image_select_";
    string block_name = "button_image_block_";

    //選択するテキスト
    public string open_text_name = "UI_standard_select";


    List<GameObject> open_object = new List<GameObject>();
    List<GameObject> button_object = new List<GameObject>();
    List<GameObject> blocked_object = new List<GameObject>();
    List<Text> text_blocked = new List<Text>();
    List<Text> text_stagename = new List<Text>();

    void Start()
    {
        if (configManager.instance.sample_game)
        {
            SetOpenSample();
            SetStandardSampleBlockList();
        }
        else
        {
            SetOpenUI();
            SetBlockList();
        }
        // Recorded after the unlock pass, so Update reacts only to later level changes.
        level_ = SaveDataManager.GetPlayLevel();
    }

    /// <summary>
    /// Hides block 0 outright. Blocks 1 to 4 start animating five levels before their thresholds,
    /// and block 5 five levels past the fourth; a threshold of 15 starts block 1 at level 10.
    /// </summary>
    private void SetStandardBlockList()
    {
        //普通　チュートリアルのブロアイコンを解除
        blocked_object[0].SetActive(false);

        //チュートリアルの１５Level帯手前で、
        //ブロックOpen処理
        if (SaveDataManager.GetPlayLevel() >= StageManager.stage_auto_difficulty[0] - 5)
        {
            blocked_object[1].GetComponent<Animator>().enabled = true;
        }

        if (SaveDataManager.GetPlayLevel() >= StageManager.stage_auto_difficulty[1] - 5)
        {
            blocked_object[2].GetComponent<Animator>().enabled = true;
        }

        if (SaveDataManager.GetPlayLevel() >= StageManager.stage_auto_difficulty[2] - 5)
        {
            blocked_object[3].GetComponent<Animator>().enabled = true;
        }

        if (SaveDataManager.GetPlayLevel() >= StageManager.stage_auto_difficulty[3] - 5)
        {
            blocked_object[4].GetComponent<Animator>().enabled = true;
        }

        //スペシャルの開放
        if (SaveDataManager.GetPlayLevel() >= StageManager.stage_auto_difficulty[3] + 5)
        {
            blocked_object[5].GetComponent<Animator>().enabled = true;
        }
    }

    /// <summary>
    /// Uses the same thresholds with no five-level lead. Block 0 animates once the tutorial is
    /// cleared and blocks 1 to 4 at stage_auto_difficulty[0..3], while block 5 is left as it is.
    /// </summary>
    private void SetRandomBlockList()
    {
        if (SaveDataManager.GetTutorialCleared())
        {
            //普通　チュートリアルのブロックアニメーションを開始
            blocked_object[0].GetComponent<Animator>().enabled = true;
        }

        if (SaveDataManager.GetPlayLevel() >= StageManager.stage_auto_difficulty[0])
        {
            blocked_object[1].GetComponent<Animator>().enabled = true;
        }

        if (SaveDataManager.GetPlayLevel() >= StageManager.stage_auto_difficulty[1])
        {
            blocked_object[2].GetComponent<Animator>().enabled = true;
        }

        if (SaveDataManager.GetPlayLevel() >= StageManager.stage_auto_difficulty[2])
        {
            blocked_object[3].GetComponent<Animator>().enabled = true;
        }

        if (SaveDataManager.GetPlayLevel() >= StageManager.stage_auto_difficulty[3])
        {
            blocked_object[4].GetComponent<Animator>().enabled = true;
        }
    }

    void Update()
    {
        //defineLevelに達した場合チュートリアルを解放
        if (level_ != SaveDataManager.GetPlayLevel() && !configManager.instance.sample_game)
        {
            // Sample games skip this and keep only the tutorial unlock made at Start.
            SetBlockList();
            level_ = SaveDataManager.GetPlayLevel();
        }
    }

    private void SetStandardSampleBlockList()
    {
        //チュートリアルの解放
        blocked_object[0].SetActive(false);
    }

    private void SetBlockList()
    {
        // Any other open_text_name leaves every block unchanged.
        if (open_text_name == "UI_standard_select")
        {
            SetStandardBlockList();
        }
        else if (open_text_name == "UI_random_select")
        {
            SetRandomBlockList();
        }
    }

    private void SetOpenUI()
    {
        //ブロック文字群取得 便宜のためブロック関数を最初に
        TextAsset csvFile = Resources.Load("Text/UI_menu_text/" + open_text_name + "_block") as TextAsset;
        // Both files are split on ';', so entry i of each file belongs to button i.
        string_array_blocked = csvFile.text.Split(';');

        //ステージ文字群取得
        csvFile = Resources.Load("Text/UI_menu_text/" + open_text_name) as TextAsset;
        string_array_stagename = csvFile.text.Split(';');

        SetTextListUI();
    }

    private void SetOpenSample()
    {
        //ブロック文字群取得 便宜のためブロック関数を最初に
        TextAsset csvFile = Resources.Load("Text/UI_menuSample_text/" + open_text_name + "_block") as TextAsset;
        string_array_blocked = csvFile.text.Split(';');

        //ステージ文字群取得
        csvFile = Resources.Load("Text/UI_menuSample_text/" + open_text_name) as TextAsset;
        string_array_stagename = csvFile.text.Split(';');
        SetTextListUI();
    }

    /// <summary>
    /// For each child named child_name+i, appends its texts, block and button to the lists and
    /// writes entry i. Because the writes index the lists by i, children must appear in transform
    /// order 0, 1, 2. blocked_object[k] in the unlock methods then means button k, and the standard
    /// rules reach index 5.
    /// </summary>
    private void SetTextListUI()
    {
        foreach (Transform child in transform)
        {
            for (int i = 0; i < string_array_stagename.Length; i++)
            {
                if (child.gameObject.name == child_name + i)
                {

                    //順番に代入Stage_name用処理
                    text_stagename.Add(child.gameObject.transform.Find("Text").gameObject.GetComponent<Text>());
                    text_stagename[i].text = string_array_stagename[i];

                    //ブロック文字に折り返し付記してあるので、そのまま入れる
                    //Block用処理
                    text_blocked.Add(child.gameObject.transform.Find("button_image_block/Text").gameObject.GetComponent<Text>());
                    text_blocked[i].text = string_array_blocked[i];

                    blocked_object.Add(child.gameObject.transform.Find("button_image_block").gameObject);
                    button_object.Add(child.gameObject);
                }
            }
        }
    }
}
