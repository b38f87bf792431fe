/*
 * Checks the standard-stage menu that reads its stages from a named stage text file. It covers the
 * header, the sponsor captions, the clear marks, the purchase locks set by money, and what a click
 * stores in StageManager. Clicks invoke Button.onClick directly. phaseManager.message shows which
 * character line the menu chose.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>Standard stages listed from a stage text file.</summary>
public class StandardFileMenuTests : GameTest
{
    /// <summary>
    /// Builds the hierarchy the menu looks up by name for button n, such as GO_Button/kanryo for
    /// the clear mark and button_image_block/button_image_block_cover for the buy button. The tests
    /// depend on these exact names.
    /// </summary>
    static GameObject StageButton(GameObject panel, int n)
    {
        GameObject button = Child(panel, "button_image_stage_" + n, typeof(Button));
        Child(button, "sponser_text", typeof(Text));
        Child(Child(button, "GO_Button"), "kanryo");
        GameObject block = Child(button, "button_image_block");
        Child(block, "button_image_block_cover", typeof(Button));
        Child(block, "GO_bought_Button", typeof(Image));
        return button;
    }

    [Fact]
    public void The_file_lists_sponsors_marks_and_locks_by_money_and_a_click_sets_the_stage()
    {
        MakeManagers();
        // リンゴ is bought and scored 2, so button 0 shows its clear mark, has no lock block and can
        // be clicked. With no money, button 1 and its cover are both disabled and the no-money
        // line shows.
        SaveDataManager.SetBoughtStage("リンゴ");
        SaveDataManager.SetPlayScore("リンゴ", 2f);
        GameObject panel = Make("menu_standard", typeof(UI_display_menu_standard));
        panel.GetComponent<UI_display_menu_standard>().stage_text_name = "word_standard_easy";
        Child(panel, "Text", typeof(Text));
        GameObject[] buttons = { StageButton(panel, 0), StageButton(panel, 1), StageButton(panel, 2) };
        Host.Step(0.1f);

        Assert.Equal("中型工事(300,000均一)", panel.transform.Find("Text").GetComponent<Text>().text);
        Assert.Equal("川辺の会", buttons[1].transform.Find("sponser_text").GetComponent<Text>().text);
        Assert.True(buttons[0].transform.Find("GO_Button/kanryo").gameObject.activeSelf);
        Assert.False(buttons[1].transform.Find("GO_Button/kanryo").gameObject.activeSelf);
        Assert.False(buttons[0].transform.Find("button_image_block").gameObject.activeSelf);
        Assert.True(buttons[0].GetComponent<Button>().interactable);
        Assert.False(buttons[1].GetComponent<Button>().interactable);
        Assert.False(buttons[1].transform.Find("button_image_block/button_image_block_cover").GetComponent<Button>().interactable);
        Assert.Equal(Text("UI_charactor_text/UI_standard_nomoney"), phaseManager.message);

        // Clicking a bought stage copies the word, the formal name and the file's difficulty into
        // StageManager. It then shows the UI_standard_start_re line.
        buttons[0].GetComponent<Button>().onClick.Invoke();
        Assert.Equal("リンゴ", StageManager.stage_name);
        Assert.Equal("林檎", StageManager.stage_formal_name);
        Assert.Equal("easy", StageManager.stage_difficulty);
        Assert.Equal(Text("UI_charactor_text/UI_standard_start_re"), phaseManager.message);

        // Money equal to the 300,000 shown in the header unlocks button 1 on the next step, so the
        // lock is rechecked on later steps.
        SaveDataManager.SetPlayMoney(300000);
        Host.Step(0.1f);
        Assert.True(buttons[1].GetComponent<Button>().interactable);
    }

    [Fact]
    public void Buying_all_ten_stages_of_the_file_brings_the_all_bought_message()
    {
        MakeManagers();
        // The money covers exactly ten purchases at stage_difficulty_price[1]. Each cover click
        // opens the choice dialog, and Yes buys the stage.
        var (dialog, _) = ChoiceDialogTests.Dialog();
        SaveDataManager.SetPlayMoney(10 * phaseManager.stage_difficulty_price[1]);
        GameObject panel = Make("menu_standard", typeof(UI_display_menu_standard));
        panel.GetComponent<UI_display_menu_standard>().stage_text_name = "word_standard_easy";
        Child(panel, "Text", typeof(Text));
        GameObject[] buttons = new GameObject[10];
        for (int i = 0; i < 10; i++) buttons[i] = StageButton(panel, i);
        Host.Step(0.1f);

        foreach (GameObject button in buttons)
        {
            // The all-bought line must not appear before the tenth purchase. Money ending at
            // exactly zero shows each stage cost stage_difficulty_price[1].
            Assert.NotEqual(Text("UI_charactor_text/UI_standard_allclear"), phaseManager.message);
            button.transform.Find("button_image_block/button_image_block_cover").GetComponent<Button>().onClick.Invoke();
            ChoiceDialogTests.Open(dialog);
            dialog.YesPushed();
            Host.Step(0.1f);
        }
        Assert.Equal(0, SaveDataManager.GetPlayMoney());
        Assert.Equal(Text("UI_charactor_text/UI_standard_allclear"), phaseManager.message);
    }

    [Fact]
    public void With_money_at_the_start_a_locked_stage_offers_its_purchase()
    {
        MakeManagers();
        // In the practice file with 300,000, a cover click stores the word and "practice" and
        // raises the StageBuyStandard choice with the buy line.
        SaveDataManager.SetPlayMoney(300000);
        GameObject panel = Make("menu_standard", typeof(UI_display_menu_standard));
        panel.GetComponent<UI_display_menu_standard>().stage_text_name = "word_standard_practice";
        Child(panel, "Text", typeof(Text));
        GameObject button = StageButton(panel, 1);
        Host.Step(0.1f);

        button.transform.Find("button_image_block/button_image_block_cover").GetComponent<Button>().onClick.Invoke();
        Assert.Equal("ツミキ", StageManager.stage_name);
        Assert.Equal("practice", StageManager.stage_difficulty);
        Assert.Equal("StageBuyStandard", phaseManager.Choice);
        Assert.Equal(Text("UI_charactor_text/UI_standard_buy"), phaseManager.message);
    }
}
