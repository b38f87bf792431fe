/*
 * Checks the random-stage menus, whose content depends on the current quarter hour from
 * DateTime.Now. The tests work out their expectations the same way, from minute / 15. For the
 * genre sheet, whether that quarter is even picks one of two sheets. Below level 60, four of ten
 * stage buttons are blocked. Slot and RandomPanel build the child objects the menus look up by
 * name, and each test steps once before acting.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Random stages that change every quarter hour.</summary>
public class RandomMenuTests : GameTest
{
    /// <summary>
    /// Builds one select_n slot with a GO_Button holding a kanryo child, plus a Text child for each
    /// given name.
    /// </summary>
    static GameObject Slot(GameObject list, int n, params string[] texts)
    {
        GameObject slot = Child(list, "select_" + n);
        Child(Child(slot, "GO_Button", typeof(Button)), "kanryo");
        foreach (string text in texts) Child(slot, text, typeof(Text));
        return slot;
    }

    [Fact]
    public void The_quarter_hour_sheet_lists_its_genres_and_a_stage_plays_in_random_mode()
    {
        MakeManagers();
        GameObject mainObject = Make("select_main", typeof(UI_select_random_select_main));
        var stages = mainObject.GetComponent<UI_select_random_select_main>();
        SetField(stages, "title_text", Make("title", typeof(Text)).GetComponent<Text>());
        SetField(stages, "select_objects", new[] { Slot(mainObject, 0, "LvText", "mojiText", "SponnserText"), Slot(mainObject, 1, "LvText", "mojiText", "SponnserText"), Slot(mainObject, 2, "LvText", "mojiText", "SponnserText") });
        GameObject genreObject = Make("select", typeof(UI_select_random_select));
        var genres = genreObject.GetComponent<UI_select_random_select>();
        SetField(genres, "title_text", Make("title", typeof(Text)).GetComponent<Text>());
        SetField(genres, "select_objects", new[] { Slot(genreObject, 0, "Text"), Slot(genreObject, 1, "Text") });
        SetField(genres, "next_object", mainObject);
        // One step lets both menus run their first frame before a difficulty is chosen.
        Host.Step(0.1f);
        // Quarters 0 and 2 use the first sheet, quarters 1 and 3 the second: at minute 20, 20 / 15
        // = 1, odd, so easy_2.
        bool firstSheet = DateTime.Now.Minute / 15 % 2 == 0;

        // Choosing easy is expected to set the sheet name, the title and the genre slots; the
        // second slot is shown only on the first sheet.
        genres.SetSelectDiffculty("easy");

        GameObject[] genreSlots = StandardSheetMenuTests.Slots(genres);
        Assert.Equal(firstSheet ? "easy_1" : "easy_2", UIManager.UI_select_sheet_name);
        Assert.Equal("現在の小型工事のジャンル一覧", GetField<Text>(genres, "title_text").text);
        Assert.Equal(firstSheet ? "食べ物" : "花", StandardSheetMenuTests.Of(genreSlots[0], "Text"));
        Assert.Equal(firstSheet, genreSlots[1].activeSelf);

        // Clicking a genre is expected to fill the next_object menu with that genre's title and
        // stages.
        genreSlots[0].transform.Find("GO_Button").GetComponent<Button>().onClick.Invoke();
        GameObject slot = StandardSheetMenuTests.Slots(stages)[0];
        Assert.Equal(firstSheet ? "小型工事：ジャンル「食べ物」" : "小型工事：ジャンル「花」", GetField<Text>(stages, "title_text").text);
        // The first stage slot sets the word, random play mode, easy difficulty and the
        // random-start message.
        slot.transform.Find("GO_Button").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(firstSheet ? "リンゴ" : "ヒマワリ", StageManager.stage_name);
        Assert.Equal("random", StageManager.stage_playmode);
        Assert.Equal("easy", StageManager.stage_difficulty);
        Assert.Equal(Text("UI_charactor_text/UI_random_start"), phaseManager.message);
    }

    /// <summary>
    /// Builds a panel with ten stage buttons and the children the menu finds by name; buttons is
    /// handed back so the test can see which ones were removed.
    /// </summary>
    static GameObject RandomPanel(string file, out GameObject[] buttons)
    {
        GameObject panel = Make("menu_random", typeof(UI_display_menu_random));
        var menu = panel.GetComponent<UI_display_menu_random>();
        menu.stage_text_name = file;
        menu.image_object_list = new System.Collections.Generic.List<GameObject>();
        menu.false_image_object = Prefab("false_image");
        Child(panel, "Text", typeof(Text));
        buttons = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            buttons[i] = Child(panel, "button_image_stage_" + i, typeof(Button));
            Child(buttons[i], "sponser_text", typeof(Text));
            Child(Child(buttons[i], "GO_Button"), "kanryo");
            Child(buttons[i], "button_image_block");
        }
        return panel;
    }

    [Fact]
    public void The_quarter_hour_file_shows_its_version_and_blocks_four_slots_below_level_60()
    {
        MakeManagers();
        // The quarter index is the same as the one the panel is expected to use; each row of that
        // quarter's file belongs to the button at its index.
        int quarter = DateTime.Now.Minute / 15;
        string[] rows = Text("UI_stage_text/word_random_normal_" + quarter).Split('\n');
        GameObject panel = RandomPanel("word_random_normal_", out GameObject[] buttons);
        Host.Step(0.1f);

        // The title carries quarter × 15: for quarter 2 it ends in Ver30.
        Assert.Equal("中型の今だけ工事Ver" + quarter * 15, panel.transform.Find("Text").GetComponent<Text>().text);
        // Below level 60, four of the ten buttons are expected destroyed, reading null through
        // Unity's equality, and four false_image clones are expected in their place.
        Assert.Equal(4, Array.FindAll(buttons, b => b == null).Length);
        int covers = 0;
        foreach (Transform t in panel.transform) if (t.name == "false_image(Clone)") covers++;
        Assert.Equal(4, covers);

        // The first surviving button's index picks its row: column 3 is the sponsor label and
        // column 0 the stage word.
        GameObject open = Array.Find(buttons, b => b != null);
        string[] row = rows[Array.IndexOf(buttons, open)].Split(',');
        Assert.Equal(row[3], open.transform.Find("sponser_text").GetComponent<Text>().text);
        open.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(row[0], StageManager.stage_name);
        Assert.Equal("random", StageManager.stage_playmode);
        Assert.Equal(Text("UI_charactor_text/UI_random_start"), phaseManager.message);
    }

    [Fact]
    public void Super_uses_its_single_file_and_nothing_is_blocked_from_level_60()
    {
        MakeManagers();
        // At level 60 no slot is blocked, and the super file has no quarter, so its title has no
        // Ver suffix.
        SaveDataManager.SetPlayLevel(60);
        GameObject panel = RandomPanel("word_random_super_", out GameObject[] buttons);
        Host.Step(0.1f);

        Assert.Equal("特大の今だけ工事", panel.transform.Find("Text").GetComponent<Text>().text);
        Assert.Equal("商店街", buttons[1].transform.Find("sponser_text").GetComponent<Text>().text);
        Assert.All(buttons, b => Assert.NotNull(b));
    }
}
