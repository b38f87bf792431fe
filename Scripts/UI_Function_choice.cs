/*
 * Drives a yes/no confirmation panel whose text and yes action depend on the string in
 * phaseManager.Choice. Buttons such as UI_QuitGame and UI_Request_Levelup set that string. Every
 * frame, Update loads the text resource named after the choice and splits it into lines. It then
 * fills the title, body, sponsor and yes-button texts, using a layout picked per choice. YesPushed
 * runs the matching action. Buying a stage or levelling up spends money and calls SetOpen on the
 * UI_Menu_Canvas_Function two parents up. The delete choice calls SetPlayReset and starts a move
 * to Title, and quitting closes the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Function_choice : MonoBehaviour
{
    // 表示するテキストキャスト
    [SerializeField] Text start_text;

    // 表示する文字列キャスト
    [SerializeField] Text start_string_text;

    // 支援者表示テキストキャスト
    [SerializeField] Text sponsor_text;

    // 支援者キャスト
    [SerializeField] Text sponsor_string_text;

    // 表示する文字列キャスト
    [SerializeField] Text start_yes_text;


    string[] strings_message;

    // UI本体オブジェクト
    GameObject UI_object;

    // シーン移動オブジェクト
    [SerializeField] GameObject SceneChangeObject;

    // Start is called before the first frame update
    void Start()
    {
        // The panel root is this object's grandparent. SetYesStageBuyStandard and SetYesLevelUp
        // fetch UI_Menu_Canvas_Function from it, so the hierarchy depth must stay as it is.
        UI_object = transform.parent.parent.gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        // The resource is reloaded every frame, so a new phaseManager.Choice shows on the next
        // frame. For example, "LevelUp" loads Resources/Text/UI_menu_text/UI_choice_LevelUp.
        TextAsset text_asset = Resources.Load("Text/UI_menu_text/UI_choice_" + phaseManager.Choice) as TextAsset;
        strings_message = text_asset.text.Split('\n');

        start_text.text = strings_message[0];
        start_yes_text.text = strings_message[3];

        switch (phaseManager.Choice)
        {
            case "StageBuyStandard":
                SetDisplayStageBuyStandard();
                break;
            case "SaveDataDerete":
                SetDisplayDeleteData();
                break;
            case "LevelUp":
                SetDisplayLevelUp();
                break;
            case "QuitGame":
                SetDisplayDeleteData();
                break;
        }
    }

    // ステージ購入表示変更
    void SetDisplayStageBuyStandard()
    {
        // The body shows the price string at the same difficulty index whose numeric price
        // SetYesStageBuyStandard deducts.
        start_string_text.text = phaseManager.stage_difficulty_price_text[phaseManager.stage_difficulty_number];
        sponsor_text.text = strings_message[2];
        sponsor_string_text.text = StageManager.sponsor_name;
    }

    // レベルアップ表示変更
    void SetDisplayLevelUp()
    {
        start_string_text.text = strings_message[1] + (SaveDataManager.GetPlayLevel() * 30000).ToString("#,0") + strings_message[2];
        sponsor_text.text = string.Empty;
        sponsor_string_text.text = string.Empty;
    }

    // セーブデータ削除表示変更
    void SetDisplayDeleteData()
    {
        start_string_text.text = strings_message[1];
        sponsor_text.text = strings_message[2];
        sponsor_string_text.text = string.Empty;
    }

    /// <summary>
    /// イエス処理
    /// </summary>
    public void YesPushed()
    {
        switch (phaseManager.Choice)
        {
            case "StageBuyStandard":
                SetYesStageBuyStandard();
                // After a purchase the character message switches to the bought text. LevelUp sets
                // its message through SetMessage instead.
                phaseManager.SetStringResource("UI_standard_bought");
                break;
            case "SaveDataDerete":
                SetYesDeleteData();
                break;
            case "LevelUp":
                SetYesLevelUp();
                SetMessage();
                break;
            case "QuitGame":
                SetYesQuit();
                break;
        }
    }

    /// <summary>
    /// スタンダードステージ購入イエス処理
    /// </summary> 
    void SetYesStageBuyStandard()
    {
        // SetPlayMoney adds the amount it is given, so the price is passed as a negative amount.
        SaveDataManager.SetPlayMoney(-phaseManager.stage_difficulty_price[phaseManager.stage_difficulty_number]);
        // The current stage is recorded as bought before SetOpen starts the money animation.
        SaveDataManager.SetBoughtStage(StageManager.stage_name);
        // スタンダードステージ仕様
        UI_object.GetComponent<UI_Menu_Canvas_Function>().SetOpen();
    }

    /// <summary>
    /// セーブデータ削除イエス処理
    /// </summary>
    void SetYesDeleteData()
    {
        // Play mode goes back to standard before the scene change to Title begins and before
        // SetPlayReset runs.
        StageManager.stage_playmode = "standard";
        // SetSceneName only switches music and starts the close animation. The load itself happens
        // later in UI_Menu_SceneChange.SceneChange.
        SceneChangeObject.GetComponent<UI_Menu_SceneChange>().SetSceneName("Title");
        SaveDataManager.SetPlayReset();
    }

    /// <summary>
    /// レベルアップイエス
    /// </summary>
    void SetYesLevelUp()
    {
        // The same level*30000 price shown by SetDisplayLevelUp is deducted, read before the level
        // is raised. For example, level 3 pays 90000 and becomes level 4.
        SaveDataManager.SetPlayMoney(-SaveDataManager.GetPlayLevel() * 30000);
        SaveDataManager.SetPlayLevel(SaveDataManager.GetPlayLevel() + 1);
        // セーブ処理
        UI_object.GetComponent<UI_Menu_Canvas_Function>().SetOpen();
    }

    /// <summary>
    /// ゲーム終了処理
    /// </summary>
    void SetYesQuit()
    {
        Application.Quit();
    }

    /// <summary>
    /// キャラクター文章変更
    /// </summary>
    public void SetMessage()
    {
        // Only StageBuyStandard and LevelUp change the message; any other choice leaves it as it
        // is.
        switch (phaseManager.Choice)
        {
            case "StageBuyStandard":
                phaseManager.SetStringResource("UI_standard_normal");
                break;
            case "SaveDataDerete":
                break;
            case "LevelUp":
                phaseManager.SetStringResource("UI_request_select");
                break;
        }
    }
}
