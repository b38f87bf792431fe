/*
 * Checks that the status panel and the menu header show the saved level and money, and that text
 * labels load their resource texts. The high-difficulty message changes only under expart, and
 * sample_text lists stage names each behind a number.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>The status header and the text labels.</summary>
public class LabelTests : GameTest
{
    [Fact]
    public void The_status_and_the_menu_header_show_level_and_money()
    {
        SaveDataManager.SetPlayLevel(7);
        SaveDataManager.SetPlayMoney(12345);
        GameObject status = Make("status", typeof(UI_display_status));
        Text level = Child(Child(status, "image_level"), "Level_text", typeof(Text)).GetComponent<Text>();
        Text money = Child(Child(status, "image_money"), "Text", typeof(Text)).GetComponent<Text>();
        UI_Menu_Canvas_Function header = ChoiceDialogTests.Header();
        GameObject canvas = header.gameObject;
        Host.Step(0.1f);

        Assert.Equal(new[] { "7", "12345" }, new[] { level.text, money.text });
        // The header groups thousands with a comma, while the status panel shows the number plain.
        Assert.Equal(new[] { "7", "12,345" }, new[] { header.Level_text.text, header.Money_text.text });
        header.SetOpen();
        // After 2.2 seconds, the AudioSource has played open and then close, in that order, and
        // the money text is unchanged.
        Host.Run(2.2f);
        Assert.Equal("12,345", header.Money_text.text);
        Assert.Equal(new[] { header.open, header.close }, canvas.GetComponent<AudioSource>().plays);
    }

    [Fact]
    public void Labels_read_their_texts_and_the_high_difficulty_one_waits_for_expart()
    {
        var label = Make("label", typeof(Text), typeof(UI_textwriting_sinple)).GetComponent<UI_textwriting_sinple>();
        label.text_fileprename = "Text/UI_menu_text/";
        label.text_filename = "UI_config_record";
        GameObject message = Make("message", typeof(UI_Play_message_high_change));
        Text messageText = Child(message, "Text", typeof(Text)).GetComponent<Text>();
        messageText.text = "plain";
        var high = message.GetComponent<UI_Play_message_high_change>();
        high.text_fileprename = "Text/UI_advice_text/";
        high.text_filename = "UI_highlevel_0";
        StageManager.stage_difficulty = "normal";
        var sample = Make("sample", typeof(Text), typeof(sample_text)).GetComponent<sample_text>();
        // Each CRLF-separated name comes out prefixed with a number and ends in \n.
        sample.stage_name = "ツミキ\r\nハシゴ";
        Host.Step(0.1f);

        Assert.Equal(Text("UI_menu_text/UI_config_record"), label.GetComponent<Text>().text);
        // Under normal difficulty, the message keeps its own text.
        Assert.Equal("plain", messageText.text);
        Assert.Equal("10ツミキ\n7ハシゴ\n", sample.GetComponent<Text>().text);

        StageManager.stage_difficulty = "expart";
        // A fresh copy is made so its scripts start under expart, and its text is replaced with
        // the advice text.
        GameObject again = Instantiate(message);
        Host.Step(0.1f);
        Assert.Equal(Text("UI_advice_text/UI_highlevel_0"), again.transform.Find("Text").GetComponent<Text>().text);
    }

    static GameObject Instantiate(GameObject original) { return Object.Instantiate(original); }
}
