/*
 * Builds a menu whose entries each have a caption and a lock block with an Animator that starts
 * disabled. It then steps the engine and checks which blocks are hidden or opening for a saved
 * level, a level rise, the tutorial score and the sample build. A last test checks the stage
 * detail texts and the message chosen for the back button.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>The difficulty menus that unlock by level, and the stage detail and back message.</summary>
public class DifficultyMenuTests : GameTest
{
    /// <summary>
    /// Each entry's lock block, in the same order as the entries; Opening reads these.
    /// </summary>
    GameObject[] blocks;

    /// <summary>
    /// open_text_name names the text list the entries are filled from. Entries are named
    /// button_image_select_0 upward, as the script looks them up.
    /// </summary>
    UI_display_menu_standard_select Menu(string list, int entries, bool sample = false)
    {
        MakeManagers();
        var config = Make("configManager", typeof(configManager)).GetComponent<configManager>();
        config.sample_game = sample;
        config.audioMixer = new UnityEngine.Audio.AudioMixer();
        GameObject menu = Make("menu", typeof(UI_display_menu_standard_select));
        menu.GetComponent<UI_display_menu_standard_select>().open_text_name = list;
        blocks = new GameObject[entries];
        for (int i = 0; i < entries; i++)
        {
            GameObject entry = Child(menu, "button_image_select_" + i);
            Child(entry, "Text", typeof(Text));
            blocks[i] = Child(entry, "button_image_block", typeof(Animator));
            // Off at the start, so Opening reports only what the script itself switched on.
            blocks[i].GetComponent<Animator>().enabled = false;
            Child(blocks[i], "Text", typeof(Text));
        }
        return menu.GetComponent<UI_display_menu_standard_select>();
    }

    bool Opening(int i) { return blocks[i].GetComponent<Animator>().enabled; }

    [Fact]
    public void Standard_entries_unlock_five_levels_early_and_follow_a_level_rise()
    {
        SaveData.SetInt("level", 20);
        UI_display_menu_standard_select menu = Menu("UI_standard_select", 6);
        Host.Step(0.1f);

        Assert.Equal("中型工事", menu.transform.Find("button_image_select_2/Text").GetComponent<Text>().text);
        Assert.Equal(Text("UI_menu_text/UI_standard_select_block").Split(';')[2], blocks[2].transform.Find("Text").GetComponent<Text>().text);
        // At level 20, block 0 is hidden, block 1 is opening and block 2 stays shut. Raising the
        // level to 64 later opens block 4 but not block 5.
        Assert.False(blocks[0].activeSelf);
        Assert.True(Opening(1));
        Assert.False(Opening(2));

        SaveDataManager.SetPlayLevel(64);
        Host.Step(0.1f);
        Assert.True(Opening(4));
        Assert.False(Opening(5));
    }

    [Fact]
    public void Random_entries_wait_for_the_tutorial_and_unlock_at_the_levels()
    {
        // At level 25, block 0 stays shut while this stage has no score, though block 1 opens.
        SaveData.SetInt("level", 25);
        Menu("UI_random_select", 5);
        Host.Step(0.1f);
        Assert.False(Opening(0));
        Assert.True(Opening(1));
        Assert.False(Opening(2));

        // Once this stage has a score and the level rises to 26, block 0 opens and the tutorial
        // mark's Animator is switched on.
        SaveDataManager.SetPlayScore("ツミキ", 1f);
        var cleared = Make("tutorial_mark", typeof(Animator), typeof(UI_display_tutorial_cleared));
        cleared.GetComponent<Animator>().enabled = false;
        SaveDataManager.SetPlayLevel(26);
        Host.Step(0.1f);
        Assert.True(Opening(0));
        Assert.True(cleared.GetComponent<Animator>().enabled);
    }

    [Fact]
    public void The_sample_build_opens_only_the_tutorial_with_its_own_texts()
    {
        SaveData.SetInt("level", 70);
        UI_display_menu_standard_select menu = Menu("UI_standard_select", 6, sample: true);
        Host.Step(0.1f);

        // The sample build takes its captions from its own texts. Even at level 70, block 1 does
        // not open.
        Assert.Equal("体験版の小型工事", menu.transform.Find("button_image_select_1/Text").GetComponent<Text>().text);
        Assert.False(blocks[0].activeSelf);
        Assert.False(Opening(1));
    }

    [Fact]
    public void The_stage_detail_follows_the_stage_and_back_picks_the_menu_message()
    {
        GameObject panel = Make("toStage", typeof(UI_display_menu_toStage));
        var detail = panel.GetComponent<UI_display_menu_toStage>();
        foreach (string field in new[] { "stage_description_text", "sponsor_name_text", "stage_moji_num_text", "stage_moji_level_text" })
        {
            SetField(detail, field, Child(panel, field, typeof(Text)).GetComponent<Text>());
        }
        // The sponsor text is copied as set. The two counts are checked as the panel fills them
        // for this stage name.
        StageManager.stage_name = "トーナメント";
        StageManager.sponsor_name = "運動協会";
        Host.Step(0.1f);
        Assert.Equal("6", GetField<Text>(detail, "stage_moji_num_text").text);
        Assert.Equal("27", GetField<Text>(detail, "stage_moji_level_text").text);
        Assert.Equal("運動協会", GetField<Text>(detail, "sponsor_name_text").text);

        StageManager.stage_playmode = "standard";
        // expart and riquest are spelled as the script compares them. Standard expart gets its own
        // message, random special falls back to the easy message, and request mode gets the pass
        // message.
        StageManager.stage_difficulty = "expart";
        detail.SetBackButtonMessage();
        Assert.Equal(Text("UI_charactor_text/UI_standard_expart"), phaseManager.message);
        StageManager.stage_playmode = "random";
        StageManager.stage_difficulty = "special";
        detail.SetBackButtonMessage();
        Assert.Equal(Text("UI_charactor_text/UI_random_easy"), phaseManager.message);
        StageManager.stage_playmode = "riquest";
        detail.SetBackButtonMessage();
        Assert.Equal(Text("UI_charactor_text/UI_request_pass"), phaseManager.message);
    }
}
