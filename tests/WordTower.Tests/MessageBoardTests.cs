/*
 * Checks that the message board types its text one character per 0.05-second step and shows the
 * face for the chosen character. It also checks that phaseManager picks the select message from
 * the saved level and a stage score.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>The character's message board and the texts phaseManager picks for it.</summary>
public class MessageBoardTests : GameTest
{
    [Fact]
    public void The_board_types_the_message_a_character_a_step_and_swaps_the_face()
    {
        GameObject board = Make("message_board", typeof(UI_message_board));
        GameObject voice = Child(board, "button_image_voice", typeof(Animator));
        Text text = Child(voice, "Text", typeof(Text)).GetComponent<Text>();
        Image face = Child(board, "Image_face", typeof(Image), typeof(Animator)).GetComponent<Image>();
        var script = board.GetComponent<UI_message_board>();
        script.toryo_image = new Sprite();
        script.hugo_image = new Sprite();

        // Three steps show the first three characters of the default message.
        Host.Step(0.05f);
        Host.Step(0.05f);
        Host.Step(0.05f);
        string first = Text("UI_charactor_text/UI_standard_first_select");
        Assert.Equal(first.Substring(0, 3), text.text);
        Assert.Same(script.toryo_image, face.sprite);

        // A new message restarts the typing: one step shows one character, the face swaps, and the
        // voice Animator plays its animation once.
        script.SetStringResource("UI_request_select");
        script.SetCharactor("hugo");
        Host.Step(0.05f);
        Assert.Equal(Text("UI_charactor_text/UI_request_select").Substring(0, 1), text.text);
        Assert.Same(script.hugo_image, face.sprite);
        Assert.Equal(new[] { "LogSpawn_animation" }, voice.GetComponent<Animator>().played);
    }

    [Fact]
    public void Select_text_follows_the_level_and_the_tutorial()
    {
        phaseManager.SetStringResource("UI_standard_select");
        Assert.Equal(Text("UI_charactor_text/UI_standard_first_select"), phaseManager.message);

        // With a score for this stage and level 22, the select text becomes select_1; at level 70
        // it becomes select_11.
        SaveDataManager.SetPlayScore("コロコロ", 1f);
        SaveDataManager.SetPlayLevel(22);
        phaseManager.SetStringResource("UI_standard_select");
        Assert.Equal(Text("UI_charactor_text/UI_standard_select_1"), phaseManager.message);

        SaveDataManager.SetPlayLevel(70);
        phaseManager.SetStringResource("UI_standard_select");
        Assert.Equal(Text("UI_charactor_text/UI_standard_select_11"), phaseManager.message);
    }
}
