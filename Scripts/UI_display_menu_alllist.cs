/*
 * Pages through SaveDataManager.clear_stage_alllist, showing page_next_int comma-separated entries
 * per page as buttons under parent_object. Start works out the page count, sizes the container and
 * clones the template child named child_name+"0" until there are enough rows. SetNext and
 * SetBefore wrap the page index and take the new slice. They then reuse the rows by hiding the
 * surplus and refilling their texts and click listeners. Clicking a row copies its fields into
 * StageManager and posts a message through phaseManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_display_menu_alllist : MonoBehaviour
{
    public GameObject start_object;
    GameObject bunner_object;
    Text text_description;
    RectTransform parent_rect;
    RectTransform bunner_rect;

    //TextファイルをListにして、さらにList分解して配列化して入れる
    private List<List<string>> list_string = new List<List<string>>();
    private List<string> list_little_string = new List<string>();

    [SerializeField]
    GameObject parent_object;

    public Text page_Text;
    /// <summary>
    /// page_number is zero-based, page_number_limit is the page count and number_count is the total
    /// number of entries.
    /// </summary>
    int page_number,page_number_limit, number_count;

    public int page_next_int;

    public GameObject next_button;
    public GameObject before_button;

    public string child_name = "button_image_stage_";

    //大きさの都合で毎回Instatiateできず、指定分でInstatiateするため最初のy間隔を取得する
    float parent_rext_y, empty_space_float =7;
    void Start()
    {
        SetTextDescription();
        number_count = SaveDataManager.clear_stage_alllist.Count;

        // Pages round up: 23 entries with page_next_int 10 give 23/10+1 = 3 pages, while 20
        // entries give exactly 2.
        if(GetRemainMathBool())
        {
            page_number_limit = (number_count/ page_next_int)+1;
        }else{
            page_number_limit = number_count / page_next_int;
        }

        // With one page or fewer, the whole navigation group (the next button's parent) is hidden.
        if(number_count<=page_next_int)
        {
            next_button.transform.parent.gameObject.SetActive(false);
        }


        SetPageText();

        SetAllList();

        //表示処理
        SetStartAllList();

    }

    //表示するリスト処理
    private void SetAllList()
    {
        // Only the last page of an uneven count takes the remainder. For example, 23 entries at 10
        // per page make page 2 take GetRange(20, 3).
        if(page_number == page_number_limit-1 && GetRemainMathBool())
        {
            list_little_string = SaveDataManager.clear_stage_alllist.GetRange(page_number* (page_next_int), number_count % page_next_int);

        }else{
            // Every other page takes min(page_next_int, number_count) entries, starting at
            // page_number*page_next_int.
            list_little_string = SaveDataManager.clear_stage_alllist.GetRange(page_number* (page_next_int), Math.Min(page_next_int, number_count));
        }
    }

    //表示処理
    private void SetStartAllList()
    {
        //ベース表示分
        SetStageBase();
        // The container's rect y is read once here and then reused. The height becomes its
        // negation multiplied by this page's row count.
        parent_rext_y = parent_rect.rect.y;
        parent_rect.sizeDelta = new Vector2(0, -(parent_rext_y * list_little_string.Count));

        //Instatiateベース処理
        SetFunctionBase();

        //Instatiate処理
        SetFunction(); 
    }

    private void SetTextDescription()
    {
        text_description = gameObject.transform.Find("Text").gameObject.GetComponent<Text>();
        text_description.text = PlayManager.GetTextResources("Text/UI_menu_text/UI_alllist_select_work");
    }

    private void SetStageBase()
    {
        parent_rect=parent_object.GetComponent<RectTransform>();
        // The row named child_name+"0" must already exist as a child, because it is the template
        // for every cloned row.
        bunner_object = parent_object.transform.Find(child_name + "0").gameObject;
        bunner_rect = bunner_object.GetComponent<RectTransform>();
    }

    private void SetSpawnBase(int num)
    {
        var row_object = Instantiate(bunner_object);
        row_object.transform.SetParent(parent_rect);
        row_object.GetComponent<RectTransform>().offsetMax = bunner_rect.offsetMax;
        row_object.GetComponent<RectTransform>().offsetMin = bunner_rect.offsetMin;
        // Rows stack downward at (-height - gap)*num - gap. With height 100 and gap 7 this gives
        // -107*num - 7, so row 2 sits at y = -221.
        row_object.transform.localPosition = new Vector3(bunner_object.transform.localPosition.x, (-bunner_rect.rect.height - empty_space_float) * num - empty_space_float);
        row_object.name = child_name + num;
    }

    private void SetFunctionBase()
    {
        // list_string is rebuilt for the current page only, so its indexes match the row positions
        // on the page.
        list_string.Clear();
        int row = 0;
        //カンマ分けする
        foreach(string line in list_little_string)
        {
            // Each entry needs at least four fields, because SetFunction and SetStageInfo read
            // indexes 0 to 3.
            string[] fields = list_little_string[row].Split(',');
            list_string.Add(new List<string>());
            for (int j = 0; j < fields.Length; j++)
            {
                list_string[row].Add(fields[j]);
            }

            //スポーンを続けるかどうか。表示以上のスポーンは産まないように処理する
            if(row !=0 && page_next_int > parent_object.transform.childCount)
            {
                SetSpawnBase(row);
            }

            row++;
        }
    }

    private void SetFunction()
    {
        int i = 0;
        foreach (Transform child in parent_object.transform)
        {

            // Children are matched by name in transform order, so row i must be the i-th child and
            // be named child_name+i. Children beyond the page's entries are not filled.
            if (child.gameObject.name == child_name + i && i < list_string.Count)
            {
                //子供たちをString配列[i]に分けてしまうと以下のように入れられる
                child.transform.Find("description_text").gameObject.GetComponent<Text>().text = list_string[i][2];
                child.transform.Find("stage_text").gameObject.GetComponent<Text>().text = list_string[i][0];
                child.transform.Find("score_text").gameObject.GetComponent<Text>().text = "広告主 " + list_string[i][3] + " " + PlayManager.GetSelectClearedString(list_string[i][0]);

                // row is a per-row copy, so each lambda keeps its own index instead of the shared
                // counter i.
                int row = i;
                // Listeners are cleared first because rows are refilled on every page change.
                // Without this, one click would fire handlers left over from earlier pages.
                child.GetComponent<Button>().onClick.RemoveAllListeners();
                child.GetComponent<Button>().onClick.AddListener(() => SetStageInfo(row));

                child.GetComponent<Button>().onClick.AddListener(() => SetMessage());

                //クリアしているか判定
                child.transform.Find("GO_Button/kanryo").gameObject.SetActive(SaveDataManager.GetBoolClearStage(list_string[i][0]));

            }
            i++;
        }
    }

    void Update()
    {
    }

    /// <summary>
    /// Copies the clicked row's four fields into StageManager's static fields, clears the
    /// difficulty and sets the play mode. StageManager.SetStageParts is called last, after every
    /// field is in place.
    /// </summary>
    public void SetStageInfo(int num)
    {
        StageManager.stage_name = list_string[num][0];
        StageManager.stage_formal_name = list_string[num][1];
        StageManager.stage_description = list_string[num][2];
        StageManager.sponsor_name = list_string[num][3];
        StageManager.stage_difficulty = string.Empty;
        StageManager.stage_playmode = "riquest";
        StageManager.SetStageParts();
    }

    public void SetMessage()
    {
        
        phaseManager.SetStringResource("UI_request_start");
    }


    /// <summary>
    /// Shows only as many children as the current page has entries and hides the rest, so a short
    /// last page leaves its surplus rows hidden.
    /// </summary>
    private void SetResetChild()
    {
        SetPageText();

        //一度まっさらにして、オブジェクトの表示/非表示する
        foreach(Transform child in parent_object.transform)
        {
            child.gameObject.SetActive(false);
        }

        int i = 0;
        foreach(Transform child in parent_object.transform)
        {
            if(i< list_little_string.Count)
            {
                child.gameObject.SetActive(true);
            }

            i++;
        }
    }

    private void SetPageText()
    {
        // A list that fits on a single page shows no counter; otherwise the text reads like 2/3.
        if(number_count <= page_next_int)
        {
            page_Text.text = string.Empty;
        }else{
            page_Text.text = (page_number+1).ToString()+"/"+page_number_limit;
        }
    }

    /// <summary>
    /// Moves forward and wraps from the last page to the first, then takes the new slice. It resets
    /// the container again, sized to the new page, toggles which rows are visible and refills them.
    /// </summary>
    public void SetNext()
    {
        SetRectReset();
        //maxから0に戻る
        if(page_number == page_number_limit-1)
        {
            page_number = 0;
        }else{
            page_number++;
        }

        SetAllList();
        SetRectReset();

        SetResetChild();
        SetFunctionBase();
        SetFunction();
    }

    public void SetBefore()
    {
        // Going back from page 0 wraps to the last page, page_number_limit-1.
        if(page_number == 0)
        {
            page_number = page_number_limit-1;
        }else{
            page_number --;
        }

        SetAllList();
        SetRectReset();

        SetResetChild();
        SetFunctionBase();
        SetFunction();
    }

    private void SetRectReset()
    {
        // Scrolls back to the top and recalculates the height from the current row count plus one
        // gap.
        parent_rect.localPosition = new Vector2(0,0);
        parent_rect.sizeDelta = new Vector2(0, -(parent_rext_y * list_little_string.Count) +empty_space_float);
    }

    //余り処理 falseが0
    private bool GetRemainMathBool()
    {
        // Returns true when the entries don't divide evenly into pages; for example 23 % 10 = 3
        // gives true.
        if(number_count % page_next_int !=0)
        {
            return true;
        }else{
            return false;
        }
    }

    private int GetRemainMathInt()
    {
        return number_count % page_next_int;
    }
}
