/*
 * Tests the request form, the code input screen and the share panel. Form builds the form for a
 * level and a sample_game flag and steps once so it can set its limits. Type writes a word and
 * calls TextUpDate, and Go reports whether the Go button is interactable. Input and Paste do the
 * same for UI_Request_input, returning whether its select button is interactable. A code from
 * PlayManager.GetPassword is expected to round-trip through the input screen, and the share panel
 * keeps the current code and opens share pages.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>Making a request stage, playing a shared code and sharing it.</summary>
public class RequestTests : GameTest
{
    UI_Request_form form;

    InputField Field(string name) { return GetField<InputField>(form, name); }

    void Form(int level, bool sample = false)
    {
        MakeManagers();
        SaveDataManager.SetPlayLevel(level);
        // configManager is made before the form so the form's first frame can read sample_game.
        var config = Make("configManager", typeof(configManager)).GetComponent<configManager>();
        config.sample_game = sample;
        config.audioMixer = new UnityEngine.Audio.AudioMixer();
        GameObject formObject = Make("request_form", typeof(UI_Request_form));
        form = formObject.GetComponent<UI_Request_form>();
        // Each of the three entries gets an InputField and a placeholder Text, assigned to fields
        // named after the entry with the suffix added.
        foreach (string name in new[] { "name_text", "hint_text", "word_text" })
        {
            SetField(form, name + "_InputField", Child(formObject, name + "_InputField", typeof(InputField)).GetComponent<InputField>());
            SetField(form, name + "_Placeholder", Child(formObject, name + "_Placeholder", typeof(Text)).GetComponent<Text>());
        }
        SetField(form, "Go_button", Child(formObject, "Go_button", typeof(Button), typeof(Image)).GetComponent<Button>());
        SetField(form, "NameStageText", Child(formObject, "NameStageText", typeof(Text)).GetComponent<Text>());
        // This step is what gives the field its limit and the NameStageText label, as the level-0
        // test expects on the first frame.
        Host.Step(0.1f);
    }

    bool Go() { return GetField<Button>(form, "Go_button").interactable; }

    void Type(string word)
    {
        Field("word_text_InputField").text = word;
        form.TextUpDate();
    }

    [Fact]
    public void A_typed_word_is_converted_to_katakana_and_becomes_a_request_stage()
    {
        Form(20);
        Assert.Equal("カタカナで最大15文字まで", GetField<Text>(form, "NameStageText").text);
        // Observed limits: level 0 gives 13, level 20 gives 15, level 60 gives 20, and level 61
        // with sample_game gives 10.
        Assert.Equal(15, Field("word_text_InputField").characterLimit);
        Assert.False(Go());

        // Hiragana つみき is expected to become katakana ツミキ in the field, which enables Go.
        Type("つみき");
        Assert.Equal("ツミキ", Field("word_text_InputField").text);
        Assert.True(Go());
        Assert.Equal(Text("UI_charactor_text/UI_request_form"), phaseManager.message);

        // SetRequestWord is reached by SendMessage, so only its name ties it to this test; the
        // play mode comes back spelt riquest.
        form.gameObject.SendMessage("SetRequestWord");
        Assert.Equal("ツミキ", StageManager.stage_name);
        Assert.Equal("riquest", StageManager.stage_playmode);
        Assert.Equal(GetField<Text>(form, "hint_text_Placeholder").text, StageManager.stage_description);
        // With no sponsor typed, the sponsor comes from word_nullname, and the description is the
        // placeholder hint, which is one line of the current quarter's hint file.
        Assert.Contains(StageManager.sponsor_name, WordDefaultNameManager.word_nullname);
        Assert.Contains(StageManager.stage_description, Text("UI_hint_text/UI_hint_" + System.DateTime.Now.Minute / 15).Split("\r\n"));
        Assert.Equal(4.5f, StageManager.target_height);
    }

    [Fact]
    public void A_word_must_be_kana_and_three_long_and_the_limit_follows_the_level()
    {
        Form(60);
        Assert.Equal(20, Field("word_text_InputField").characterLimit);
        // Latin text stays as typed and gets the kana error; two letters get the short error;
        // empty text only keeps Go off.
        Type("abc");
        Assert.Equal("abc", Field("word_text_InputField").text);
        Assert.False(Go());
        Assert.Equal(Text("UI_charactor_text/UI_request_form_error_kana"), phaseManager.message);
        Type("ツミ");
        Assert.False(Go());
        Assert.Equal(Text("UI_charactor_text/UI_request_form_error_short"), phaseManager.message);
        Type("");
        Assert.False(Go());

        // Raising the level and turning on sample_game mid-test takes effect on the next step,
        // dropping the limit to 10.
        SaveDataManager.SetPlayLevel(61);
        configManager.instance.sample_game = true;
        Host.Step(0.1f);
        Assert.Equal(10, Field("word_text_InputField").characterLimit);
        Assert.Equal("カタカナで最大10文字まで", GetField<Text>(form, "NameStageText").text);
    }

    [Fact]
    public void A_new_player_at_level_0_gets_the_word_limit_on_the_first_frame()
    {
        Form(0);
        Assert.Equal(13, Field("word_text_InputField").characterLimit);
        Assert.Equal("カタカナで最大13文字まで", GetField<Text>(form, "NameStageText").text);
    }

    UI_Request_input input;
    InputField code;

    void Input()
    {
        MakeManagers();
        GameObject screen = Make("request_input", typeof(UI_Request_input));
        input = screen.GetComponent<UI_Request_input>();
        code = Child(screen, "pass_text_InputField", typeof(InputField)).GetComponent<InputField>();
        SetField(input, "pass_text_InputField", code);
        input.Go_button_object = Make("GO_Button", typeof(Image));
        input.select_button_object = Make("select_Button", typeof(Button));
        Host.Step(0.1f);
    }

    bool Paste(string text)
    {
        code.text = text;
        input.TextUpdate();
        return input.select_button_object.GetComponent<Button>().interactable;
    }

    [Fact]
    public void A_code_made_by_GetPassword_plays_the_same_word()
    {
        Input();
        // A code is taken for one stage, then stage_name is changed, so SetStage must bring back
        // the coded word.
        StageManager.stage_name = "ジェットコースターノトーナメント";
        StageManager.sponsor_name = "遊園地組合";
        StageManager.stage_description = "一番速い乗り物";
        string shared = PlayManager.GetPassword();
        StageManager.stage_name = "コロコロ";
        Assert.False(input.select_button_object.GetComponent<Button>().interactable);

        Assert.True(Paste(shared));
        Assert.Equal(Color.white, input.Go_button_object.GetComponent<Image>().color);
        Assert.Equal(Text("UI_charactor_text/UI_request_pass"), phaseManager.message);
        input.SetStage();
        Assert.Equal("ジェットコースターノトーナメント", StageManager.stage_name);
        Assert.Equal("遊園地組合", StageManager.sponsor_name);
        // The description comes back with the #_ prefix the code carries, and the difficulty is
        // special.
        Assert.Equal("#_一番速い乗り物", StageManager.stage_description);
        Assert.Equal("riquest", StageManager.stage_playmode);
        Assert.Equal("special", StageManager.stage_difficulty);

        // Called directly with sponsor, description and pass, SetStageRequest is expected to set
        // コロコロ at easy difficulty for this pass.
        StageManager.SetStageRequest("紙工場", "#紙", "よめよめ");
        Assert.Equal("コロコロ", StageManager.stage_name);
        Assert.Equal("easy", StageManager.stage_difficulty);
        Assert.Equal("riquest", StageManager.stage_playmode);
    }

    [Fact]
    public void Code_parsing_rules()
    {
        Input();
        // A code without pass[ is rejected with the pass error; a Latin pass, or a pass with no
        // description, is also rejected.
        Assert.False(Paste("sponser[紙工場] #紙"));
        Assert.Equal(Text("UI_charactor_text/UI_request_pass_error"), phaseManager.message);
        Assert.False(Paste("pass[abc] #紙"));
        Assert.False(Paste("pass[よめよめ]"));

        // The description stops at the first space, so '#紙 と布' becomes '#紙'; with no sponser[
        // part, the sponsor falls back to word_nullname.
        Assert.True(Paste("pass[よめよめ] #紙 と布"));
        input.SetStage();
        Assert.Equal("#紙", StageManager.stage_description);
        Assert.Contains(StageManager.sponsor_name, WordDefaultNameManager.word_nullname);

        // An unclosed pass[ is still accepted, and the description stops at the newline.
        Assert.True(Paste("pass[てへめ #紙\nの山"));
        input.SetStage();
        Assert.Equal("コロコロ", StageManager.stage_name);
        Assert.Equal("#紙", StageManager.stage_description);

        // Length limits: this sponsor, a 35-character description and a 21-letter pass are each
        // rejected.
        Assert.False(Paste("pass[よめよめ] sponser[とても長い名前の会社です] #紙"));
        Assert.False(Paste("pass[よめよめ] #" + new string('紙', 35)));
        Assert.False(Paste("pass[" + new string('め', 21) + "] #紙"));
    }

    [Fact]
    public void The_share_field_keeps_the_current_code_and_the_share_buttons_open_their_pages()
    {
        MakeManagers();
        StageManager.stage_name = "ツミキ";
        StageManager.sponsor_name = "中途リアル社";
        StageManager.stage_description = "はじめての積み木工事";
        GameObject panel = Make("request_message", typeof(UI_request_message));
        // The field is filled on the first step from the current stage: pass[...] sponser[...],
        // two spaces, then #_ and the description.
        InputField field = Child(Child(panel, "button_image_select"), "PasswordInputField", typeof(InputField)).GetComponent<InputField>();
        Host.Step(0.1f);
        Assert.StartsWith("pass[ぷづぽ] sponser[中途リアル社]  #_はじめての積み木工事 ", field.text);
        Assert.Equal("ツミキ", PlayManager.form_name);

        // Changing the sponsor and stepping again is expected to refresh the field to the new
        // GetPassword text.
        StageManager.sponsor_name = "紙工場";
        Host.Step(0.1f);
        Assert.Equal(PlayManager.GetPassword(), field.text);

        var share = Make("SceneChange", typeof(UI_Menu_SceneChange)).GetComponent<UI_Menu_SceneChange>();
        // Each call records one opened URL, in order: the escaped share message, the escaped field
        // text, then a search page.
        share.SetOpenedBrowser();
        share.SetOpenedBrowserPass();
        share.SetOpenBrowserHashTag();
        Assert.Equal("https://twitter.com/intent/tweet?&text=" + WWW.EscapeURL(PlayManager.GetShareMessage()), Application.openedURLs[0]);
        Assert.Equal("https://twitter.com/intent/tweet?&text=" + WWW.EscapeURL(field.text), Application.openedURLs[1]);
        Assert.StartsWith("https://twitter.com/search?", Application.openedURLs[2]);
    }
}
