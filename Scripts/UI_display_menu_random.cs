using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Random stage panel whose stage file changes every quarter hour, with some stages randomly
/// blocked below the full-unlock level.
/// </summary>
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
        int num = System.DateTime.Now.Minute/15;



        text_description = gameObject.transform.Find("Text").gameObject.GetComponent<Text>();
        string[] stage = PlayManager.GetTextResourcesAll("Text/UI_menu_text/UI_random_select_work");
        text_description.text = stage[GetStandardNumber()];

        // Super and special use a single fixed file with suffix 0, and show no version label.
        if(GetStandardNumber()<3)
        {
            // The label shows the quarter hour's starting minute, such as 0, 15, 30 or 45.
            text_description.text = text_description.text + "Ver" + (num * 15);
        }else{
            num = 0;
        }


    TextAsset csvFile = Resources.Load("Text/UI_stage_text/" + stage_text_name + num.ToString()) as TextAsset; 
    // Every line, including a trailing empty one, becomes a row, so each matched button needs at
    // least four fields.
    string[] line = csvFile.text.Split('\n');

    for (int i = 0; i < line.Length; i++)//[i] = ステージ数
    {
        string[] line2 = line[i].Split(',');
        list_string.Add(new List<string>());
        for (int i2 = 0; i2 < line2.Length; i2++)
        {
            list_string[i].Add(line2[i2]);
        }
    }

    // Buttons are matched by name suffix, so image_object_list follows child order, not stage
    // index.
    foreach (Transform child in transform)
    {
        for (int i4 = 0; i4 < line.Length; i4++)//選択肢数分
        {
            if (child.gameObject.name ==  child_name + i4)
            {
                image_object_list.Add(child.gameObject);
                child.transform.Find("sponser_text").gameObject.GetComponent<Text>().text= list_string[i4][3];
                int i5 = i4; void _OnClick() => SetStageInfo(i5); child.GetComponent<Button>().onClick.AddListener(_OnClick);
                void _OnClick2() => SetMessage(); child.GetComponent<Button>().onClick.AddListener(_OnClick2);

                //クリアしているか判定
                if(!SaveDataManager.GetBoolClearStage(list_string[i4][0]))
                {
                    child.transform.Find("GO_Button/kanryo").gameObject.SetActive(false);
                }

                //ブロック表記している場合、blockを非表示にする
                foreach(Transform child2 in child.transform)
                {

                    if(child2.gameObject.name =="button_image_block")
                    {
                        child2.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    //全解放以外はブロックをもとめる
    if (SaveDataManager.GetPlayLevel()<SaveDataManager.all_open_level)
    {
        // Blocking applies only while the player level is below all_open_level.
        SetBlockStage();
    }
}

    private void SetBlockStage()
    {
        // Draws distinct indexes until block_int are chosen; this only ends if block_int is no
        // more than image_object_list.Count.
        if(block_int>0)
        {
            while (true)
            {
                //block_intで指定した数分リストからランダムで抽出する
                int num = UnityEngine.Random.Range(0, image_object_list.Count);
                if (blockList.Contains(num))
                {
                    continue;
                }
                blockList.Add(num);

                UI_pos = image_object_list[num].gameObject.transform.localPosition;
                Destroy(image_object_list[num]);

                GameObject song = Instantiate(false_image_object);
                song.transform.SetParent(this.gameObject.transform);
                song.transform.localPosition = UI_pos;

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
        if(SaveDataManager.GetBoolClearStage(StageManager.stage_name))
        {
            phaseManager.SetStringResource("UI_random_start_re");
        }else{
            phaseManager.SetStringResource("UI_random_start");
        }
    }

    /// <summary>
    /// Selects the description row; anything unknown falls back to easy.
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
