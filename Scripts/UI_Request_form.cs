/*
 * Handles the form that builds a request stage from a sponsor name, a hint and a stage word. Edits
 * go through TextUpDate, which converts a failing word with WordDataPasswordManager.word_kana and
 * then greys or enables the Go button. The checks require a hint (or a non-default hint
 * placeholder), a non-empty word, every character a key of WordDataManager.word_point, and at
 * least three characters. Update ties the word's character limit to the player's level.
 * SetRequestWord copies the entries into StageManager, with empty fields falling back to their
 * placeholders.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Request_form : MonoBehaviour
{
    // 名前入力
    [SerializeField] InputField name_text_InputField;
    [SerializeField] Text name_text_Placeholder;

    // 確認ヒント入力
    [SerializeField] InputField hint_text_InputField;
    [SerializeField] Text hint_text_Placeholder;
    /// <summary>
    /// This is the placeholder as first loaded; GetBoolRequestWord compares against it to spot an
    /// untouched hint.
    /// </summary>
    string hint_text_default;

    // 単語入力
    [SerializeField] InputField word_text_InputField;
    [SerializeField] Text word_text_Placeholder;
    string word_text_default;

    // 決定ボタンオブジェクト
    [SerializeField] Button Go_button;

    // 選ぶボタンオブジェクト
    [SerializeField] GameObject select_object;

    // 警告文保存
    int level_ = -1;

    // ステージ表示テキスト
    [SerializeField] Text NameStageText;

    // 前回確認した入力文字
    string word_text_;
    /// <summary>
    /// These hold the texts last answered with a message, so each check shows its message once per
    /// edit rather than on every call.
    /// </summary>
    string hint_text_;

    // Start is called before the first frame update
    void Start()
    {
        // テキストデフォルト表示
        hint_text_Placeholder.text = PlayManager.GetTextResources("Text/UI_menu_text/UI_request_form_default_1");
        hint_text_default = hint_text_Placeholder.text;

        word_text_Placeholder.text = PlayManager.GetTextResources("Text/UI_menu_text/UI_request_form_default_2");
        word_text_default = word_text_Placeholder.text;

        // With no saved name, a random default name is offered as the placeholder.
        if(SaveDataManager.GetPlayName()==string.Empty)
        {
            name_text_Placeholder.text = GetNameString();
        }
        else
        {
            name_text_Placeholder.text = SaveDataManager.GetPlayName();
        }

        // This overwrites the default placeholder saved above with a random hint. As a result, the
        // untouched-hint check in GetBoolRequestWord fails unless that hint equals the default
        // text.
        hint_text_Placeholder.text = GetHintString();

        SetButtonGray();
    }

    // Update is called once per frame
    void Update()
    {
        // level_ starts at -1, so the limit text is set on the first frame.
        if (level_ != SaveDataManager.GetPlayLevel())
        {
            // The sample game uses a fixed limit instead of one that grows with level.
            if (!configManager.instance.sample_game)
            {
                SetNameStageText();
            }
            else
            {
                SetNameStageSampleText();
            }
            level_ = SaveDataManager.GetPlayLevel();
        }
    }

    /// <summary>
    /// テキストアップデート
    /// </summary>
    public void TextUpDate()
    {
        if (!GetBoolRequestWord())
        {
            // Conversion runs only while the word fails the checks; a passing word is left as
            // typed.
            word_text_InputField.text = GetStringKanaConversion(word_text_InputField.text);
        }
        SetButtonGray();
    }

    /// <summary>
    /// ボタン灰色設定
    /// </summary>
    void SetButtonGray()
    {
        if (GetBoolRequestWord())
        {
            Go_button.interactable = true;
            Go_button.GetComponent<Image>().color = Color.white;
        }
        else
        {
            Go_button.interactable = false;
            Go_button.GetComponent<Image>().color = Color.gray;
        }
    }

    /// <summary>
    /// ステージ文字入力
    /// </summary>
    void SetNameStageText()
    {
        word_text_InputField.characterLimit = GetRequestNumber();
        var text = PlayManager.GetTextResourcesEnterAll("Text/UI_menu_text/UI_request_form_default_number");
        NameStageText.text = text[0] + GetRequestNumber().ToString() + text[1];
    }

    /// <summary>
    /// ステージ文字入力（サンプル用）
    /// </summary>
    void SetNameStageSampleText()
    {
        word_text_InputField.characterLimit = phaseManager.stage_sample_requestnumber;
        var text = PlayManager.GetTextResourcesEnterAll("Text/UI_menu_text/UI_request_form_default_number");
        NameStageText.text = text[0] + phaseManager.stage_sample_requestnumber.ToString() + text[1];
    }

    /// <summary>
    /// ヒントの単語決定
    /// </summary>
    public void SetHintString()
    {
        hint_text_InputField.text = GetHintString();
    }

    /// <summary>
    /// ヒント単語をランダムで取得
    /// </summary>
    /// <returns></returns>
    string GetHintString()
    {
        var minute = System.DateTime.Now.Minute;
        int hint_number;
        string[] text;

        // Each quarter hour picks one list. Minute 47 gives 47/15 = 3 and loads UI_hint_3; minutes
        // 0 to 59 give 0 to 3.
        hint_number = minute / 15;

        if(!configManager.instance.sample_game)
        {
            text = PlayManager.GetTextResourcesEnterAll("Text/UI_hint_text/UI_hint_" + hint_number);
        }
        else
        {
            text = PlayManager.GetTextResourcesEnterAll("Text/UI_hintSample_text/UI_hint_" + hint_number);
        }

        // The int overload of Random.Range excludes the upper bound, so any line of the list can
        // be picked.
        return text[Random.Range(0, text.Length)];
    }

    /// <summary>
    /// 名前の単語決定
    /// </summary>
    public void SetNameString()
    {
        name_text_InputField.text = GetNameString();
    }

    /// <summary>
    /// 名前単語をランダムで取得
    /// </summary>
    /// <returns></returns>
    string GetNameString()
    {
        // Uses the same random pick as GetHintString, applied to the shared default-name list that
        // UI_Request_input also uses.
        return WordDefaultNameManager.word_nullname[Random.Range(0, WordDefaultNameManager.word_nullname.Count)];
    }


    /// <summary>
    /// 入力ステージ名確定
    /// </summary>
    void SetRequestWord()
    {
        // 入力情報確定
        if (name_text_InputField.text == string.Empty)
        {
            // An empty field takes the placeholder, which Start filled with the saved name or a
            // random default.
            StageManager.sponsor_name = name_text_Placeholder.text;
        }
        else
        {
            StageManager.sponsor_name = name_text_InputField.text;
        }

        if (hint_text_InputField.text == string.Empty)
        {
            // The hint likewise falls back to its placeholder, normally the random hint chosen in
            // Start or by SetHintString.
            StageManager.stage_description = hint_text_Placeholder.text;
        }
        else
        {
            StageManager.stage_description = hint_text_InputField.text;
        }

        // The word is stored as both name and formal name. An empty difficulty and the "riquest"
        // mode mark a request stage, which UI_Menu_SceneChange matches for its picture.
        StageManager.stage_name = word_text_InputField.text;
        StageManager.stage_formal_name = word_text_InputField.text;
        StageManager.stage_difficulty = string.Empty;
        StageManager.stage_playmode = "riquest";

        StageManager.SetStageParts();
    }

    /// <summary>
    /// ステージ本文入力文字制限を取得
    /// </summary>
    /// <returns></returns>
    int GetRequestNumber()
    {
        // Tiers are checked from the top down so the highest reached one wins. Level 45 fails 60
        // and 50, passes 30 and gets index 2; below 20 gets index 0.
        if (SaveDataManager.GetPlayLevel() >= 60)
        {
            return phaseManager.stage_difficulty_requestnumber[4];
        }
        else if (SaveDataManager.GetPlayLevel() >= 50)
        {
            return phaseManager.stage_difficulty_requestnumber[3];
        }
        else if(SaveDataManager.GetPlayLevel() >= 30)
        {
            return phaseManager.stage_difficulty_requestnumber[2];
        }
        else if (SaveDataManager.GetPlayLevel() >= 20)
        {
            return phaseManager.stage_difficulty_requestnumber[1];
        }
        else
        {
            return phaseManager.stage_difficulty_requestnumber[0];
        }
    }

    /// <summary>
    /// ステージ名入力可否判定
    /// </summary>
    bool GetBoolRequestWord()
    {
        // 初期の文字の時
        if (hint_text_InputField.text == string.Empty && hint_text_Placeholder.text == hint_text_default)
        {
            // An untouched hint blocks the word. The error is shown once per change of either
            // field.
            if (hint_text_ != hint_text_InputField.text || word_text_ != word_text_InputField.text)
            {
                phaseManager.SetStringResource("UI_request_form_error");
                hint_text_ = hint_text_InputField.text;
                word_text_ = word_text_InputField.text;
            }
            return false;
        }

        // 文字がない場合
        if (word_text_InputField.text == string.Empty)
        {
            return false;
        }

        // かな文字じゃない場合
        if (!GetBoolRequestWordKana(word_text_InputField.text))
        {
            return false;
        }

        // This is reached only when every check passes, and the accept message shows once per new
        // word.
        if (word_text_ != word_text_InputField.text)
        {
            phaseManager.SetStringResource("UI_request_form");
            word_text_ = word_text_InputField.text;
        }
        return true;
    }

    /// <summary>
    /// かな文字変換動詞尾
    /// </summary>
    /// <param name="stage_name"></param>
    /// <returns></returns>
    string GetStringKanaConversion(string stage_name)
    {
        string rtn = string.Empty;

        // Each character is looked up as a one-character string. One with a key in word_kana is
        // replaced by its value, which may differ in length; the rest are copied as typed.
        for (int i = 0; i <= stage_name.Length - 1; i++)
        {
            if (WordDataPasswordManager.word_kana.ContainsKey(stage_name.Substring(i, 1)))
            {
                rtn += WordDataPasswordManager.word_kana[stage_name.Substring(i, 1)];
            }
            else
            {
                rtn += stage_name.Substring(i, 1);
            }
        }
        
        return rtn;
    }

    /// <summary>
    /// かな文字チェック判定
    /// </summary>
    /// <param name="stage_name"></param>
    /// <returns></returns>
    bool GetBoolRequestWordKana(string stage_name)
    {
        // Scans from the last character. The first character that is not a key of word_point fails
        // the word before its length is checked.
        for (int i = stage_name.Length - 1; 0 <= i; i--)
        {
            if (!WordDataManager.word_point.ContainsKey(stage_name.Substring(i, 1)))
            {
                if(word_text_ != word_text_InputField.text)
                {
                    phaseManager.SetStringResource("UI_request_form_error_kana");
                    word_text_ = word_text_InputField.text;
                }
                return false;
            }
        }

        // 3文字未満の場合
        if (stage_name.Length < 3)
        {
            // Words shorter than three characters fail here with the short-word message, even when
            // every character is valid.
            if(word_text_ != word_text_InputField.text)
            {
                phaseManager.SetStringResource("UI_request_form_error_short");
                word_text_ = word_text_InputField.text;
            }
            return false;
        }

        if (stage_name.Length == 0)
        {
            phaseManager.SetStringResource("UI_request_form");
        }

        return true;
    }
}
