/*
 * Tests the confirmation dialog: a screen sets phaseManager.Choice, Open activates the dialog's
 * hidden panel and steps a frame so the dialog fills its texts, and YesPushed carries out the
 * choice. The dialog's texts are checked against lines of "UI_menu_text/UI_choice_" plus the
 * choice name. The cases are buying a stage, levelling up, deleting the save data and quitting.
 * Results are read back through SaveDataManager, StageManager, the header texts and what the
 * platform recorded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>Buying a stage, levelling up, deleting data and quitting through the confirmation dialog.</summary>
public class ChoiceDialogTests : GameTest
{
    /// <summary>The menu canvas with its level and money header.</summary>
    internal static UI_Menu_Canvas_Function Header()
    {
        // The open and close clips are set so the canvas has sounds to play.
        var header = Make("Canvas", typeof(AudioSource), typeof(UI_Menu_Canvas_Function)).GetComponent<UI_Menu_Canvas_Function>();
        header.Level_text = Make("Level_text", typeof(Text)).GetComponent<Text>();
        header.Money_text = Make("Money_text", typeof(Text)).GetComponent<Text>();
        header.open = new AudioClip();
        header.close = new AudioClip();
        return header;
    }

    /// <summary>The menu canvas with its money header, and the dialog two levels below it, hidden until a choice opens it.</summary>
    internal static (UI_Function_choice dialog, UI_Menu_Canvas_Function header) Dialog()
    {
        UI_Menu_Canvas_Function header = Header();
        GameObject canvas = header.gameObject;
        // The dialog sits under a hidden panel, so Open must activate its parent, not the dialog
        // itself.
        GameObject panel = Child(canvas, "UI_choice");
        panel.SetActive(false);
        GameObject dialogObject = Child(panel, "choice", typeof(UI_Function_choice));
        var dialog = dialogObject.GetComponent<UI_Function_choice>();
        // The dialog's Text fields are private, so each gets its own child by reflection.
        foreach (string field in new[] { "start_text", "start_string_text", "sponsor_text", "sponsor_string_text", "start_yes_text" })
        {
            SetField(dialog, field, Child(dialogObject, field, typeof(Text)).GetComponent<Text>());
        }
        return (dialog, header);
    }

    /// <summary>Opens the dialog, as the button that set the choice does, and steps a frame.</summary>
    internal static void Open(UI_Function_choice dialog)
    {
        // Activating the panel makes it active in the hierarchy, which wakes its whole tree, the
        // dialog included.
        dialog.transform.parent.gameObject.SetActive(true);
        Host.Step(0.1f);
    }

    static string Shown(UI_Function_choice dialog, string field) { return GetField<Text>(dialog, field).text; }

    /// <summary>
    /// The choice text holds one line per purpose; the tests pick lines by index.
    /// </summary>
    static string[] Lines(string choice) { return Text("UI_menu_text/UI_choice_" + choice).Split('\n'); }

    [Fact]
    public void Buying_a_stage_takes_its_tier_price_and_rolls_the_money_header()
    {
        var (_, stages) = StandardSheetMenuTests.Menu();
        var (dialog, header) = Dialog();
        SaveDataManager.SetPlayMoney(700000);
        Host.Step(0.1f);
        stages.SetObjectToMain("normal_Boss");
        UIManager.SetUIStage("food");
        stages.SetObject();
        GameObject slot = StandardSheetMenuTests.Slots(stages)[0];

        // Clicking the first slot's cover is what sets the choice to StageBuyStandard.
        slot.transform.Find("button_image_block/button_image_block_cover").GetComponent<Button>().onClick.Invoke();
        Open(dialog);
        Assert.Equal("StageBuyStandard", phaseManager.Choice);
        Assert.Equal(Lines("StageBuyStandard")[0], Shown(dialog, "start_text"));
        Assert.Equal("中型工事(300,000均一)", Shown(dialog, "start_string_text"));
        Assert.Equal("洋菓子店", Shown(dialog, "sponsor_string_text"));
        Assert.Equal(Lines("StageBuyStandard")[3], Shown(dialog, "start_yes_text"));

        // 700,000 less the tier price of 300,000 leaves 400,000.
        dialog.YesPushed();
        Assert.Equal(400000, SaveDataManager.GetPlayMoney());
        Assert.True(SaveDataManager.GetBoolBoughtStage("ソフトクリーム"));
        Assert.Equal(Text("UI_charactor_text/UI_standard_bought"), phaseManager.message);
        // After 1 s the header is still rolling but shows a seven-character amount; by 2.5 s it
        // settles on "400,000".
        Host.Run(1f);
        Assert.Equal(7, header.Money_text.text.Length);
        Host.Run(1.5f);
        Assert.Equal("400,000", header.Money_text.text);
        Assert.False(slot.transform.Find("button_image_block").gameObject.activeSelf);
    }

    [Fact]
    public void Levelling_up_takes_level_times_30000_once_the_money_is_above_it()
    {
        MakeManagers();
        var (dialog, header) = Dialog();
        // At level 3 the price is 3 × 30,000 = 90,000. Money equal to it leaves the second choice
        // locked.
        SaveDataManager.SetPlayLevel(3);
        SaveDataManager.SetPlayMoney(90000);
        GameObject request = Make("Levelup", typeof(UI_Request_Levelup));
        Child(Child(request, "button_image_select_2"), "Text", typeof(Text));
        var levelup = request.GetComponent<UI_Request_Levelup>();
        levelup.GO_button_object = Make("GO_Button", typeof(Image));
        levelup.select_2_object = Make("select_2", typeof(Button));
        Host.Step(0.1f);
        Assert.False(levelup.select_2_object.GetComponent<Button>().interactable);

        // The assertions need SetPlayMoney to add: 90,000 + 1 = 90,001 is above the price and
        // unlocks. YesPushed then leaves 1 and level 4.
        SaveDataManager.SetPlayMoney(1);
        Host.Step(0.1f);
        Assert.True(levelup.select_2_object.GetComponent<Button>().interactable);
        Assert.Equal(Color.white, levelup.GO_button_object.GetComponent<Image>().color);

        levelup.SetChoiceMessage();
        Open(dialog);
        Assert.Equal(Lines("LevelUp")[1] + "90,000" + Lines("LevelUp")[2], Shown(dialog, "start_string_text"));
        dialog.YesPushed();
        Assert.Equal(1, SaveDataManager.GetPlayMoney());
        Assert.Equal(4, SaveDataManager.GetPlayLevel());
        Assert.Equal(Text("UI_charactor_text/UI_request_select"), phaseManager.message);
        // At level 4 the price is 120,000, so money 1 locks the choice again.
        Host.Step(0.1f);
        Assert.False(levelup.select_2_object.GetComponent<Button>().interactable);
    }

    [Fact]
    public void Deleting_the_data_wipes_it_and_goes_to_the_title()
    {
        MakeManagers();
        // The data is given money, a bought stage and the random mode so the wipe shows on each.
        Make("AudioManager", typeof(AudioSource), typeof(AudioManager));
        GameObject sceneChange = Make("SceneChange", typeof(Animator), typeof(UI_Menu_SceneChange));
        Child(sceneChange, "UI_select_image", typeof(Image));
        var (dialog, _) = Dialog();
        SetField(dialog, "SceneChangeObject", sceneChange);
        SaveDataManager.SetPlayMoney(5000);
        SaveDataManager.SetBoughtStage("リンゴ");
        StageManager.stage_playmode = "random";
        Host.Step(0.1f);

        Make("deletedata", typeof(UI_config_deletedata)).GetComponent<UI_config_deletedata>().SetChoiceMessage();
        Open(dialog);
        Assert.Equal(Lines("SaveDataDerete")[1], Shown(dialog, "start_string_text"));
        dialog.YesPushed();
        Assert.Equal(0, SaveDataManager.GetPlayMoney());
        Assert.False(SaveDataManager.GetBoolBoughtStage("リンゴ"));
        Assert.Equal("standard", StageManager.stage_playmode);

        // The scene change's animation end is sent by hand. The loaded scene only becomes active
        // after the frame is stepped.
        sceneChange.SendMessage("SetDownAnime");
        Host.Step(0.1f);
        Assert.Equal("Title", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Quitting_asks_the_application_to_quit()
    {
        MakeManagers();
        var (dialog, _) = Dialog();
        Host.Step(0.1f);
        Make("quit", typeof(UI_QuitGame)).GetComponent<UI_QuitGame>().SetChoiceMessage();
        Open(dialog);
        Assert.Equal(Lines("QuitGame")[2], Shown(dialog, "sponsor_text"));

        dialog.YesPushed();
        // Quitting only sets Application.quitAsked; nothing exits.
        Assert.True(Application.quitAsked);
    }
}
