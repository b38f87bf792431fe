/*
 * Builds the standard-mode stage list and keeps it current, including a buy step for stages not
 * yet owned. SetObject is reached from the type panel or through SetObjectToMain, which first sets
 * the sheet and, for two sheets, a type. It rescans the slots, picks the title by sheet and shows
 * the slots UIManager reports, with labels and click handlers. Outside "practice", each shown slot
 * also gets an ownership overlay: it is hidden when the stage is owned, and otherwise shown as
 * buyable or greyed by comparing saved money with the standard price. Update rebuilds when saved
 * money changes and on "practice" hides the overlays every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UI_select_standard_select_main : MonoBehaviour
{
    [SerializeField]
    List<Button> select_buttons = new List<Button>();

    List<Text> select_LvTexts = new List<Text>();

    List<Text> select_mojiTexts = new List<Text>();

    [SerializeField]
    List<Text> select_SponnserTexts = new List<Text>();

    [SerializeField]
    Text title_text;

    [SerializeField]
    GameObject[] select_objects;

    /// <summary>
    /// The last money value read from SaveDataManager; GetBoolChangeMoney compares against it.
    /// </summary>
    int money_;

    /// <summary>
    /// Slot counter for the loop in Update; reset to 0 after each pass.
    /// </summary>
    int select_number;

    // Start is called before the first frame update
    void Start()
    {
        // Seeds money_, so the first Update rebuilds only if the money has changed since this
        // point.
        GetBoolChangeMoney();
    }

    void Update()
    {

        // On the practice sheet, every slot's button_image_block is hidden and the tutorial title
        // is set again on each frame. An overlay left visible by an earlier sheet on these shared
        // slots is therefore hidden.
        foreach (GameObject select in select_objects)
        {
            if (GetBoolTutorial())
            {
                SetBoughtObject(GetButtonImageBlockObject(select.gameObject), select_number);
                title_text.text = UIManager.GetsStandardStageTutorialText_jp();
            }

            select_number++;
        }
        select_number = 0;

        // GetBoolChangeMoney returns false only on the frame the money differs, and it caches the
        // new value then, so the buttons are rebuilt once per change instead of every frame.
        if (!GetBoolChangeMoney())
            SetSelectButton();
    }

    /// <summary>
    /// 特定場所への遷移
    /// </summary>
    public void SetObjectToMain(string deff)
    {
        UIManager.SetUIStageSheetName(deff);
        // Only these two sheets set a stage type here; any other sheet keeps whatever type
        // UIManager already holds.
        switch (deff)
        {
            case "practice":
                UIManager.SetUIStage("Tutorial");
                break;
            case "specialextra_Boss":
                UIManager.SetUIStage("master_word");
                break;
            default:
                break;
        }
        SetObject();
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

        // The special-extra title takes priority. On practice the title is left to Update, and
        // every other sheet gets the standard title.
        if (GetBoolSpecialExtra())
        {
            title_text.text = UIManager.GetsStandardStageSpecialExtraText_jp();
        }
        else if (!GetBoolTutorial())
            title_text.text = UIManager.GetsStandardStageText_jp();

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

        // Uses the same row layout as the random-mode list: element 0 plus "Lv", element 4 as the
        // sponsor, and element 1's length plus "文字".
        select_LvTexts[int_button_number].text = UIManager.stage_Word_stage_levels[int_button_number][0] + "Lv";

        select_SponnserTexts[int_button_number].text = UIManager.stage_Word_stage_levels[int_button_number][4];

        select_mojiTexts[int_button_number].text = UIManager.stage_Word_stage_levels[int_button_number][1].Length + "文字";
        
        //ステージ購入システム
        if (!GetBoolTutorial())
        {
            // Practice stages skip the buy overlay entirely.
            SetOpenBuyer(select_object, int_button_number);
        }

        //クリアマーク
        SetOpenKanryo(select_object, UIManager.GetStageClearNumber(int_button_number));

        //ボタンを押した時のステージ数受け取りための準備
        int int_number = int_button_number;

        //ボタンを押したとき
        // Cleared on every rebuild, so a click sets the stage once.
        select_buttons[int_button_number].onClick.RemoveAllListeners();
        // Listeners run in the order they are added, so SetStageInfo stores the stage and sets its
        // parts before the message call.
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
        //ボタン情報
        select_object.SetActive(false);
    }

    /// <summary>
    /// Sets phaseManager.stage_difficulty_number to the standard price number for every shown slot,
    /// then picks the overlay state. Owned stages hide the block. Unowned stages show it and become
    /// buyable when GetPlayMoney() &gt;= GetStandardPrice(), so an equal amount is enough; for
    /// example, money 300 against price 300 is buyable.
    /// </summary>
    private void SetOpenBuyer(GameObject select_object, int number)
    {
        //値段の表示
        phaseManager.stage_difficulty_number = UIManager.GetStandardPriceNumber();
        
        //購入済みかどうか
        if (UIManager.GetStageBoughtNumber(number))
        {
            SetBoughtObject(GetButtonImageBlockObject(select_object.gameObject), number);
        }
        else
        {
            //ブラシ＆背景
            SetBoughtObjectOpen(GetButtonImageBlockObject(select_object.gameObject), number);
            
            //お金が足りてるかどうか
            if (SaveDataManager.GetPlayMoney() >= UIManager.GetStandardPrice())
            {
                //購入画面の表示
                SetBuyObject(GetButtonImageBlockObject(select_object.gameObject), number);
            }
            else
            {
                //購入画面のぼやけた表示
                SetNotBuyObject(GetButtonImageBlockObject(select_object.gameObject), number);
            }
        }
    }

    /// <summary>
    /// 個数の本体のオブジェクトをもってくる
    /// </summary>
    /// <param name="select_object"></param>
    /// <returns></returns>
    private GameObject GetButtonImageBlockObject(GameObject select_object)
    {
        // Returns the first direct child named "button_image_block" that has children, or null
        // when none matches. The callers use the result directly, so every slot shown outside
        // practice needs one.
        foreach (Transform select_child in select_object.transform)
        {
            if (0 < select_child.childCount && select_child.name == "button_image_block")
            {
                return select_child.gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// Showing the block reveals the cover and buy button for an unowned stage.
    /// </summary>
    private void SetBoughtObjectOpen(GameObject button_image_block, int number)
    {
        button_image_block.gameObject.SetActive(true);
    }

    private void SetBoughtObject(GameObject button_image_block,int number)
    {
        button_image_block.gameObject.SetActive(false);
    }

    /// <summary>
    /// Walks the block's direct children. The cover becomes the purchase button, storing the stage
    /// index and then opening the buy prompt, and the GO_bought_Button image goes back to white.
    /// </summary>
    private void SetBuyObject(GameObject button_image_block,int number)
    {
        foreach (Transform select_cchild in button_image_block.transform)
        {
            if (select_cchild.name == "button_image_block_cover")
            {
                int int_number = number;
                // Undoes SetNotBuyObject, as the slots are shared by every sheet.
                select_cchild.GetComponent<Button>().interactable = true;
                // Cleared first, as the cover is set up again on every rebuild.
                select_cchild.GetComponent<Button>().onClick.RemoveAllListeners();
                select_cchild.GetComponent<Button>().onClick.AddListener(() => SetStageInfo(int_number));
                select_cchild.GetComponent<Button>().onClick.AddListener(() => SetBoughtTime());
            }
            else if(select_cchild.name == "GO_bought_Button")
            {
                select_cchild.GetComponent<Image>().color = Color.white;
            }
        }
    }

    /// <summary>
    /// Mirrors SetBuyObject: it disables the cover and greys the GO_bought_Button image.
    /// </summary>
    private void SetNotBuyObject(GameObject button_image_block, int number)
    {
        foreach (Transform select_cchild in button_image_block.transform)
        {
            if (select_cchild.name == "button_image_block_cover")
            {
                select_cchild.GetComponent<Button>().interactable = false;
            }
            else if(select_cchild.name == "GO_bought_Button")
            {
                select_cchild.GetComponent<Image>().color = Color.gray;
            }
        }
        //--------------------------------------
        if (!phaseManager.GetBoolStringResource("UI_standard_bought"))
        {
            // Skipped while phaseManager.GetBoolStringResource("UI_standard_bought") is true, so
            // the no-money message does not replace that one.
            phaseManager.SetStringResource("UI_standard_nomoney");
        }
    }

    /// <summary>
    /// Only grandchildren named "kanryo" are toggled, so other children of button_image_block are
    /// left as the buy overlay set them.
    /// </summary>
    private void SetOpenKanryo(GameObject select_object, bool open)
    {
        foreach (Transform select_child in select_object.transform)
        {
            if (0 < select_child.childCount)
            {
                foreach (Transform select_cchild in select_child)
                {
                    if (select_cchild.name == "kanryo")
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
    }

    //------------------------------以下採用------------------------------

    /// <summary>
    /// 袋の設定
    /// </summary>
    /// <param name="num">任意のシート番号</param>
    public void SetStageInfo(int num)
    {
        // The stage is stored in UIManager before StageManager.SetStageParts runs.
        UIManager.SetStageSetting(num);
        StageManager.SetStageParts();
    }

    private bool GetBoolTutorial()
    {
        // "practice" is the sheet name that SetObjectToMain stores for the tutorial type.
        if(UIManager.UI_select_sheet_name == "practice")
        {
            return true;
        }
        return false;
    }

    private bool GetBoolSpecialExtra()
    {
        if (UIManager.UI_select_sheet_name == "specialextra_Boss")
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// セーブしているお金1回分のみのチェックの為の関数
    /// </summary>
    /// <returns>お金をみている間に変わったかどうか</returns>
    private bool GetBoolChangeMoney()
    {
        // Returns true while the money is unchanged. On a change it records the new value and
        // returns false, so the next call returns true again. Example: with money_ at 0 and 120
        // saved, it caches 120 and returns false; on the next frame it returns true.
        if (money_ != SaveDataManager.GetPlayMoney())
        {
            money_ = SaveDataManager.GetPlayMoney();
            return false;
        }
        return true;
    }

    /// <summary>
    /// Voiceメッセージの設定
    /// </summary>
    public void SetMessage()
    {
        UIManager.SetMessageStandardStart();
    }

    public void SetBoughtTime()
    {
        // Records the "StageBuyStandard" choice and switches the message resource to the buy
        // prompt; the cover button reaches this after SetStageInfo.
        phaseManager.Choice = "StageBuyStandard";
        phaseManager.SetStringResource("UI_standard_buy");
    }
}
