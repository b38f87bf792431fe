/*
 * Builds a purchasable stage menu from the CSV resource named by stage_text_name. Each child
 * button named child_name+N gets line N's sponsor and click handlers, and its block overlay is
 * hidden once the stage is bought. Unbought stages start with the button disabled. If money
 * already covers the difficulty's price, the overlay's cover button selects the stage and posts a
 * purchase prompt. Update watches the money value and reruns the affordability and unlock passes
 * whenever it changes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_display_menu_standard : MonoBehaviour
{
    public string stage_text_name;
    public GameObject start_object;
    Text text_description;

    //文字を変化を指定する数
    private int money_;

    //TextファイルをListにして、さらにList分解して配列化して入れる
    private List<List<string>> list_string = new List<List<string>>();

    string child_name = "button_image_stage_";

    void Start()
    {
        text_description = gameObject.transform.Find("Text").gameObject.GetComponent<Text>();
        text_description.text = phaseManager.stage_difficulty_price_text[GetStandardNumber()];

        //ステージ選択作業
        //Textファイルを変えることによってステージが変化する
        TextAsset csvFile = Resources.Load("Text/UI_stage_text/" + stage_text_name) as TextAsset; 
        // Lines are split on newline and fields on comma. Each line needs at least four fields,
        // with index 3 holding the sponsor.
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
            // A child is wired only if its name is child_name plus a line index, so any extra
            // children are ignored.
            for (int stage_number = 0; stage_number < line.Length; stage_number++)//選択肢数分
            {
                if (child.gameObject.name ==  child_name + stage_number)
                {
                    child.transform.Find("sponser_text").gameObject.GetComponent<Text>().text= list_string[stage_number][3];

                    int number = stage_number;
                    child.gameObject.GetComponent<Button>().onClick.AddListener(() => SetStageInfo(number));

                    child.gameObject.GetComponent<Button>().onClick.AddListener(() => SetMessage());

                    //クリアしているか判定
                    if(!SaveDataManager.GetBoolClearStage(list_string[stage_number][0]))
                    {
                        child.transform.Find("GO_Button/kanryo").gameObject.SetActive(false);
                    }

                    //ロックはオブジェクト毎に違うため全て確認する
                    foreach(Transform grandchild in child.transform)//9種可変
                    {
                        if(grandchild.gameObject.name =="button_image_block")
                        {
                            // A bought stage has its button enabled and its overlay hidden
                            // straight away.
                            if(SaveDataManager.GetBoolBoughtStage(list_string[number][0]))
                            {
                                //子供の制御optionは親をいじる
                                child.gameObject.GetComponent<Button>().interactable = true;

                                grandchild.gameObject.SetActive(false);
                            }else{
                                
                                //子供の制御。keyは親
                                child.gameObject.GetComponent<Button>().interactable = false;

                                // Cover listeners are attached only here at Start, and only when
                                // money already covers phaseManager.stage_difficulty_price for
                                // this difficulty.
                                if(SaveDataManager.GetPlayMoney()>=phaseManager.stage_difficulty_price[GetStandardNumber()])
                                {
                                    grandchild.transform.Find("button_image_block_cover").gameObject.GetComponent<Button>().onClick.AddListener(() => SetStageInfo(number));
                                    // SetStageInfo runs before SetBoughtTime, so the stage being
                                    // bought is already in StageManager when the purchase choice
                                    // is posted.
                                    grandchild.transform.Find("button_image_block_cover").gameObject.GetComponent<Button>().onClick.AddListener(() => SetBoughtTime());
                                }
                            }
                        }
                    }
                }
            }
        }
        SetStageBuyer();

        SetStageParameter();

        // Recording the money after both passes means Update reruns them only when the amount
        // changes again.
        money_ = SaveDataManager.GetPlayMoney();
    }

    void Update()
    {
        //金額の表示に変化があったらupdate
        if(money_!=SaveDataManager.GetPlayMoney())
        {
            SetStageBuyer();
            SetStageParameter();
            money_ = SaveDataManager.GetPlayMoney();
        }
    }

    //ブロック処理
    public void SetStageBuyer()
    {
            // Checks every child's block overlay, not just the matched buttons. Enough money
            // enables the parent button. Otherwise the cover is disabled and the bought button
            // turns gray. The no-money message is then posted unless
            // GetBoolStringResource("UI_standard_bought") returns true.
            foreach (Transform child in transform)//選択肢数分
            {
                foreach(Transform grandchild in child.transform)//9種可変
                {
                    if(grandchild.gameObject.name =="button_image_block")
                    {
                        if(SaveDataManager.GetPlayMoney()>=phaseManager.stage_difficulty_price[GetStandardNumber()])//お金の判定
                        {
                            child.gameObject.GetComponent<Button>().interactable = true;
                        }else{
                            grandchild.transform.Find("button_image_block_cover").gameObject.GetComponent<Button>().interactable = false;

                            //色を暗くする処理
                            grandchild.transform.Find("GO_bought_Button").gameObject.GetComponent<Image>().color = Color.gray;

                            //エメラルドがないと提示する。ただし同じ選択肢を選択すると表示される反転表現
                            if(!phaseManager.GetBoolStringResource("UI_standard_bought"))
                            {
                                phaseManager.SetStringResource("UI_standard_nomoney");
                            }
                        }


                    }
                }
            }
    }

    //子供の処理を管理する
    private void SetStageParameter()
    {
         // Reloads and re-splits the same CSV as Start, only so the name loop is bounded by its
         // line count; field values still come from list_string built at Start.
         TextAsset csvFile = Resources.Load("Text/UI_stage_text/" + stage_text_name) as TextAsset; 
        string[] line = csvFile.text.Split('\n');




        int count=0;
        foreach (Transform child in transform)
        {
            for (int stage_number = 0; stage_number < line.Length; stage_number++)//選択肢数分
            {
                if (child.gameObject.name ==  child_name + stage_number)
                {
                    //クロージャー対応
                    int number = stage_number;

                    foreach(Transform grandchild in child.transform)//9種可変
                    {
                        // count tallies bought stages whose overlays are found. Exactly 10 in one
                        // pass posts the all-clear message.
                        if(grandchild.gameObject.name =="button_image_block" && SaveDataManager.GetBoolBoughtStage(list_string[number][0]))
                        {
                            count++;
                            grandchild.gameObject.SetActive(false);

                        }
                    }
                }
            }
        }

        if(count==10)
        {
            phaseManager.SetStringResource("UI_standard_allclear");
        }
    }
    
    /// <summary>
    /// Stores the difficulty index in phaseManager and the line's fields in StageManager.
    /// Difficulty is set to practice when stage_text_name contains practice.
    /// StageManager.SetStageParts is called last, after every field is set.
    /// </summary>
    public void SetStageInfo(int num)
    {
        phaseManager.stage_difficulty_number = GetStandardNumber();
        StageManager.stage_playmode="standard";

        StageManager.stage_name = list_string[num][0];
        StageManager.stage_formal_name = list_string[num][1];
        StageManager.stage_description = list_string[num][2];
        StageManager.sponsor_name = list_string[num][3];


        if(stage_text_name.IndexOf("practice")!=-1)//チュートリアルかどうか判定　ノーヒットindexof=-1
        {
            StageManager.stage_difficulty = "practice";
        }else{
            StageManager.stage_difficulty = string.Empty;
        }

        StageManager.stage_playmode="standard";
        StageManager.SetStageParts();
    }

    /// <summary>
    /// Posts the StageBuyStandard choice and the buy message; the stage itself was stored by
    /// SetStageInfo earlier on the same click.
    /// </summary>
    public void SetBoughtTime()
    {
        phaseManager.Choice = "StageBuyStandard";
        phaseManager.SetStringResource("UI_standard_buy");
    }


    public void SetMessage()
    {
        // Relies on SetStageInfo having already stored stage_name on this click.
        if(SaveDataManager.GetBoolClearStage(StageManager.stage_name))
        {
            phaseManager.SetStringResource("UI_standard_start_re");
        }else{
            phaseManager.SetStringResource("UI_standard_start");
        }
    }

    //ステージ名に対して適切な数値を送る
    private int GetStandardNumber()
    {
        // The index, 0 to 5, selects entries in phaseManager's price and label arrays; unknown
        // names get 0, the practice entry.
        switch (stage_text_name)
        {
            //基礎1　基礎2　基礎3　
            case "word_standard_practice":
            return 0;
            case "word_standard_easy":
            return 1;
            case "word_standard_normal":
            return 2;

            //エキスパート・のちスーパー
            case "word_standard_expart":
            return 3;
            case "word_standard_super":
            return 4;

            //スペシャル
            case "word_standard_special":
            return 5;
            default:
                return 0;
        }

    }
}
