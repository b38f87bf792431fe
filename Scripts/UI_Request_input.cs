/*
 * Reads a pasted password text and, when it holds a valid stage, enables the Go button so SetStage
 * can load it. TextUpdate pulls three parts out of the field. The stage word sits between "pass["
 * and "]"; the sponsor sits between "sponser[" and "]", or is a random default name; the hint
 * starts at "#". Go is enabled only when word and hint are non-empty and PlayManager.GetBoolInput
 * accepts all three. SetStage then writes them into StageManager as a request stage.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Request_input : MonoBehaviour
{
    // パスワード入力
    [SerializeField] InputField pass_text_InputField;
    [SerializeField] Text pass_text_Placeholder;

    // 決定ボタンオブジェクト
    public GameObject Go_button_object;

    // 選ぶボタンオブジェクト
    public GameObject select_button_object;

    // 入力中の文章
    string stage_word_input;
    string stage_sponser_input;
    string stage_description_input;

    // テキスト取り出し
    string pass_;

    // 文章取り出し接頭語
    string pass_pre = "pass[";
    /// <summary>
    /// Both parts close with "]", which is searched for only after the matching opening mark.
    /// </summary>
    string pass_epi = "]";

    // スポンサー取り出し接頭語
    string sponser_pre = "sponser[";
    string sponser_epi = "]";

    // Start is called before the first frame update
    void Start()
    {
        // The button stays disabled until a TextUpdate finds a valid stage.
        Go_button_object.GetComponent<Image>().color = Color.gray;
        select_button_object.GetComponent<Button>().interactable = false;
    }

    /// <summary>
    /// 文字入力最新状態にする
    /// </summary>
    public void TextUpdate()
    {
        // パスワード処理
        if (pass_text_InputField.text.IndexOf(pass_pre) != -1)
        {
            // pass_ starts at the first "pass[", so the "]" found next is the first one after it.
            pass_ = pass_text_InputField.text.Substring(pass_text_InputField.text.IndexOf(pass_pre));
            // Without a closing "]", the word from the previous call is left as it was.
            if (pass_.IndexOf(pass_epi) != -1)
            {
                // For example, with "x pass[ABC] y", pass_ is "pass[ABC] y", "]" is at 8, and
                // Substring(5, 3) gives "ABC".
                var pass_text = pass_.Substring(pass_pre.Length, pass_.IndexOf(pass_epi) - pass_pre.Length);
                if (GetBoolPasswordKana(pass_text))
                {
                    // The word is kept only when each character is a password character. Otherwise
                    // it is cleared, which keeps Go disabled.
                    stage_word_input = pass_text;
                }
                else
                {
                    stage_word_input = string.Empty;
                }
            }
        }
        else
        {
            phaseManager.SetStringResource("UI_request_pass_error");
            stage_word_input = string.Empty;
        }

        // スポンサー処理
        if (pass_text_InputField.text.IndexOf(sponser_pre) != -1)
        {
            pass_ = pass_text_InputField.text.Substring(pass_text_InputField.text.IndexOf(sponser_pre));
            if (pass_.IndexOf(sponser_epi) != -1)
            {
                // This uses the same slicing as the word, so "sponser[XY]" gives "XY".
                stage_sponser_input = pass_.Substring(sponser_pre.Length, pass_.IndexOf(sponser_epi) - sponser_pre.Length);
            }
            else
            {
                // A missing closing mark or a missing part gives a new random default name on
                // every call.
                stage_sponser_input = GetDefaultSponser();
            }
        }
        else
        {
            stage_sponser_input = GetDefaultSponser();
        }

        // ヒント処理
        if (pass_text_InputField.text.IndexOf("#") != -1)
        {
            // pass_ begins at the first "#", so IndexOf("#") below is 0 and the hint keeps its
            // "#".
            pass_ = pass_text_InputField.text.Substring(pass_text_InputField.text.IndexOf("#"));
            // A newline is tried before a space. "#tag more" ends at the space and gives "#tag",
            // while "#a b\nc" ends at the newline and gives "#a b".
            if (pass_.IndexOf("\n") != -1)
            {
                stage_description_input = pass_.Substring(pass_.IndexOf("#"), pass_.IndexOf("\n"));
            }
            else if (pass_.IndexOf(" ") != -1)
            {
                stage_description_input = pass_.Substring(pass_.IndexOf("#"), pass_.IndexOf(" "));
            }
            else
            {
                stage_description_input = pass_.Substring(pass_.IndexOf("#"));
            }
        }
        else
        {
            stage_description_input = string.Empty;
        }

        // stage_word_input holds the raw word; PlayManager.GetBoolInput does the final check of
        // all three values.
        if (stage_description_input != string.Empty && stage_word_input != string.Empty &&PlayManager.GetBoolInput(stage_word_input, stage_description_input, stage_sponser_input))
        {
            Go_button_object.GetComponent<Image>().color = Color.white;
            select_button_object.GetComponent<Button>().interactable = true;
        }
        else
        {
            Go_button_object.GetComponent<Image>().color = Color.gray;
            select_button_object.GetComponent<Button>().interactable = false;
        }
    }

    /// <summary>
    /// 支援者名の初期化
    /// </summary>
    /// <returns></returns>
    string GetDefaultSponser()
    {
        return WordDefaultNameManager.word_nullname[Random.Range(0, WordDefaultNameManager.word_nullname.Count)];
    }

    /// <summary>
    /// ステージ名を決定する
    /// </summary>
    public void SetStage()
    {
        StageManager.sponsor_name = stage_sponser_input;
        StageManager.stage_description = stage_description_input;
        // The raw word goes through PlayManager.GetPasswordInput before it becomes the stage name.
        StageManager.stage_name = PlayManager.GetPasswordInput(stage_word_input);
        StageManager.stage_formal_name = PlayManager.GetPasswordInput(stage_word_input);
        StageManager.stage_difficulty = string.Empty;
        // These are the same request-stage markers as UI_Request_form.SetRequestWord.
        StageManager.stage_playmode = "riquest";

        StageManager.SetStageParts();
    }

    /// <summary>
    /// かな文字チェック判定
    /// </summary>
    /// <param name="stage_name"></param>
    /// <returns></returns>
    bool GetBoolPasswordKana(string stage_name)
    {
        // Unlike UI_Request_form there is no change tracking, so the pass or error message is set
        // on every check.
        for (int i = stage_name.Length - 1; 0 <= i; i--)
        {
            if (!WordDataPasswordManager.word_pass.ContainsKey(stage_name.Substring(i, 1)))
            {
                phaseManager.SetStringResource("UI_request_pass_error");
                return false;
            }
        }
        phaseManager.SetStringResource("UI_request_pass");
        return true;
    }
}
