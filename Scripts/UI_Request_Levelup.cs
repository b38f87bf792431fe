/*
 * Keeps the level-up button usable only while money exceeds the level-up price and level is below
 * 100. It caches level and money and re-checks when either saved value changes. SetChoiceMessage
 * sets phaseManager.Choice to "LevelUp" for the confirmation panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Request_Levelup : MonoBehaviour
{
    // 表示テキスト
    Text Levelup_text;

    // 決定ボタンオブジェクト
    public GameObject GO_button_object;

    // 選ぶボタンオブジェクト
    public GameObject select_2_object;

    // 警告文保存
    int level_;

    // 所持金保存
    int money_;

    // Start is called before the first frame update
    void Start()
    {
        Levelup_text = gameObject.transform.Find("button_image_select_2/Text").gameObject.GetComponent<Text>();
        level_ = SaveDataManager.GetPlayLevel();
        money_ = SaveDataManager.GetPlayMoney();
        SetLevelUp();
    }

    // Update is called once per frame
    void Update()
    {
        if (level_ != SaveDataManager.GetPlayLevel() || money_ != SaveDataManager.GetPlayMoney())
        {
            level_ = SaveDataManager.GetPlayLevel();
            money_ = SaveDataManager.GetPlayMoney();
            SetLevelUp();
        }
    }

    /// <summary>
    /// 確認メッセージ選択用
    /// </summary>
    public void SetChoiceMessage()
    {
        phaseManager.Choice = "LevelUp";
    }

    /// <summary>
    /// レベルアップの準備が出来ている場合
    /// </summary>
    void SetLevelUp()
    {
        // The price is level*30000, as in UI_Function_choice, and the test is strict. At level 2
        // with exactly 60000 the button stays grey, while 60001 enables it.
        if (money_ > level_ * 30000 &&level_<100)
        {
            GO_button_object.GetComponent<Image>().color = Color.white;
            select_2_object.GetComponent<Button>().interactable = true;
        }
        else
        {
            GO_button_object.GetComponent<Image>().color = Color.gray;
            select_2_object.GetComponent<Button>().interactable = false;
        }
    }
}
