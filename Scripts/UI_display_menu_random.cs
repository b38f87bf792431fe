/*
 * Builds a stage menu from a CSV resource chosen by stage_text_name and the current quarter hour.
 * Each child button named child_name+N is wired to line N, and lines are split on commas into
 * list_string. Below the all-open play level, block_int randomly picked buttons are destroyed and
 * replaced by copies of false_image_object at the same positions. A click copies that button's
 * line into StageManager and posts a start message that depends on whether the stage was cleared.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_display_menu_random : MonoBehaviour
{
    public string stage_text_name;
    public GameObject false_image_object;
    public List<GameObject> image_object_list;
    
    public GameObject start_object;
    Text text_description;
    Vector2 UI_pos;

    //TextファイルをListにして、さらにList分解して配列化して入れる
    private List<List<string>> list_string = new List<List<string>>();
    private List<int> blockList = new List<int>();
    public int block_int=4;

    string child_name = "button_image_stage_";

    void Start()
    {
        //分表示で15分ごとに新しいテキストが使われます。4パターン分。
        int quarter = System.DateTime.Now.Minute/15;



        text_description = gameObject.transform.Find("Text").gameObject.GetComponent<Text>();
        string[] stage = PlayManager.GetTextResourcesAll("Text/UI_menu_text/UI_random_select_work");
        text_description.text = stage[GetStandardNumber()];

        // Indexes 0 to 2 get a Ver suffix with the quarter's starting minute, e.g. minute 47 gives
        // quarter 3 and Ver45. The other indexes always load file suffix 0.
        if(GetStandardNumber()<3)
        {
            text_description.text = text_description.text + "Ver" + (quarter * 15);
        }else{
            quarter = 0;
        }


    // The resource name is stage_text_name followed by the quarter digit, for example
    // word_random_easy_2.
    TextAsset csvFile = Resources.Load("Text/UI_stage_text/" + stage_text_name + quarter.ToString()) as TextAsset; 
    string[] line = csvFile.text.Split('\n');

    for (int i = 0; i < line.Length; i++)//[i] = ステージ数
    {
        string[] fields = line[i].Split(',');
        list_string.Add(new List<string>());
        for (int j = 0; j < fields.Length; j++)
        {
            list_string[i].Add(fields[j]);
        }
    }

    foreach (Transform child in transform)
    {
        // Each line index is checked against each child's name. Children without a matching name
        // are skipped, and image_object_list holds only the matched buttons, in child order.
        for (int stage_number = 0; stage_number < line.Length; stage_number++)//選択肢数分
        {
            if (child.gameObject.name ==  child_name + stage_number)
            {
                image_object_list.Add(child.gameObject);
                child.transform.Find("sponser_text").gameObject.GetComponent<Text>().text= list_string[stage_number][3];
                int number = stage_number;
                // number is a per-iteration copy, so each listener keeps its own line index.
                child.GetComponent<Button>().onClick.AddListener(() => SetStageInfo(number));
                child.GetComponent<Button>().onClick.AddListener(() => SetMessage());

                //クリアしているか判定
                if(!SaveDataManager.GetBoolClearStage(list_string[stage_number][0]))
                {
                    child.transform.Find("GO_Button/kanryo").gameObject.SetActive(false);
                }

                //ブロック表記している場合、blockを非表示にする
                foreach(Transform grandchild in child.transform)
                {

                    // Block overlays start hidden on every matched button; SetBlockStage replaces
                    // whole buttons instead.
                    if(grandchild.gameObject.name =="button_image_block")
                    {
                        grandchild.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    //全解放以外はブロックをもとめる
    if (SaveDataManager.GetPlayLevel()<SaveDataManager.all_open_level)
    {
        SetBlockStage();
    }
}

    /// <summary>
    /// Draws random indexes into image_object_list and skips any already in blockList. It continues
    /// until block_int distinct buttons have been destroyed and replaced by block images; a
    /// block_int of 0 or less blocks nothing.
    /// </summary>
    private void SetBlockStage()
    {
        if(block_int>0)
        {
            while (true)
            {
                //block_intで指定した数分リストからランダムで抽出する
                int index = UnityEngine.Random.Range(0, image_object_list.Count);
                if (blockList.Contains(index))
                {
                    continue;
                }
                blockList.Add(index);

                UI_pos = image_object_list[index].gameObject.transform.localPosition;
                Destroy(image_object_list[index]);

                GameObject block_image = Instantiate(false_image_object);
                // The block image gets the same parent as the destroyed button, so the copied
                // localPosition puts it in the same spot.
                block_image.transform.SetParent(this.gameObject.transform);
                block_image.transform.localPosition = UI_pos;

                if (blockList.Count == block_int)
                {
                    Debug.Log("breal");
                    break;
                }
            }
        }
    }

    public void SetStageInfo(int num)
    {
        StageManager.stage_name = list_string[num][0];
        StageManager.stage_formal_name = list_string[num][1];
        StageManager.stage_description = list_string[num][2];
        StageManager.sponsor_name = list_string[num][3];
        StageManager.stage_difficulty = string.Empty;
        StageManager.stage_playmode = "random";
        StageManager.SetStageParts();
    }

    public void SetMessage()
    {
        // Reads StageManager.stage_name, so SetStageInfo must run first on the same click. The
        // order in which the listeners were added ensures this.
        if(SaveDataManager.GetBoolClearStage(StageManager.stage_name))
        {
            phaseManager.SetStringResource("UI_random_start_re");
        }else{
            phaseManager.SetStringResource("UI_random_start");
        }
    }

    /// <summary>
    /// Maps the file prefix to a row of the description text, 0 to 4; unknown names fall back to 0.
    /// </summary>
    private int GetStandardNumber()
    {
        switch (stage_text_name)
        {
            //かんたん・ノーマル
            case "word_random_easy_":
            return 0;
            case "word_random_normal_":
            return 1;

            //エキスパート・のちスーパー
            case "word_random_expart_":
            return 2;
            case "word_random_super_":
            return 3;

            //スペシャル
            case "word_random_special_":
            return 4;
            default:
                return 0;
    }
}

}
