/*
 * Checks the two-level standard menu built from the stage sheet. A click on the genre list fills
 * the stage list with that genre's stages, and a click on the stage list sets the chosen stage.
 * Menu builds both lists, sets their private fields by reflection, links the genre list to the
 * stage list through next_object, and runs one step so both start. Slots, Kanryo and Of read back
 * slot objects, clear marks and captions. The last test checks how UIManager's static sheet name
 * picks a price tier.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>Standard stages chosen from the stage sheet.</summary>
public class StandardSheetMenuTests : GameTest
{
    /// <summary>A genre slot: a button with its clear mark and one caption.</summary>
    static GameObject GenreSlot(GameObject list, int n)
    {
        GameObject slot = Child(list, "select_" + n);
        Child(Child(slot, "GO_Button", typeof(Button)), "kanryo");
        Child(slot, "Text", typeof(Text));
        return slot;
    }

    /// <summary>A stage slot: a button with its clear mark, the texts the list fills and the lock block.</summary>
    static GameObject StageSlot(GameObject list, int n)
    {
        GameObject slot = Child(list, "select_" + n);
        Child(Child(slot, "GO_Button", typeof(Button)), "kanryo");
        Child(slot, "LvText", typeof(Text));
        Child(slot, "mojiText", typeof(Text));
        Child(slot, "SponnserText", typeof(Text));
        GameObject block = Child(slot, "button_image_block");
        Child(block, "button_image_block_cover", typeof(Button));
        Child(block, "GO_bought_Button", typeof(Image));
        return slot;
    }

    /// <summary>The genre list and the stage list of the standard menu, started.</summary>
    internal static (UI_select_standard_select genres, UI_select_standard_select_main stages) Menu()
    {
        MakeManagers();
        GameObject mainObject = Make("select_main", typeof(UI_select_standard_select_main));
        var stages = mainObject.GetComponent<UI_select_standard_select_main>();
        SetField(stages, "title_text", Make("title", typeof(Text)).GetComponent<Text>());
        // The stage list has three slots. A genre with fewer stages leaves the extra slots
        // inactive, as slot 2 shows in the tests.
        SetField(stages, "select_objects", new[] { StageSlot(mainObject, 0), StageSlot(mainObject, 1), StageSlot(mainObject, 2) });

        GameObject genreObject = Make("select", typeof(UI_select_standard_select));
        var genres = genreObject.GetComponent<UI_select_standard_select>();
        SetField(genres, "title_text", Make("title", typeof(Text)).GetComponent<Text>());
        SetField(genres, "select_objects", new[] { GenreSlot(genreObject, 0), GenreSlot(genreObject, 1) });
        // The genre list gets the stage list's GameObject, which a genre click fills.
        SetField(genres, "next_object", mainObject);
        Host.Step(0.1f);
        return (genres, stages);
    }

    /// <summary>
    /// Reads the private select_objects array by reflection. It is internal, so other test classes
    /// can use it too.
    /// </summary>
    internal static GameObject[] Slots(object list) { return GetField<GameObject[]>(list, "select_objects"); }

    static bool Kanryo(GameObject slot) { return slot.transform.Find("GO_Button/kanryo").gameObject.activeSelf; }

    internal static string Of(GameObject slot, string child) { return slot.transform.Find(child).GetComponent<Text>().text; }

    [Fact]
    public void A_genre_click_lists_its_stages_and_a_stage_click_sets_the_stage()
    {
        var (genres, stages) = Menu();
        // The score is saved before SetSelectDiffculty, so the clear marks drawn afterwards
        // reflect it.
        SaveDataManager.SetPlayScore("コーンフレーク", 3f);

        genres.SetSelectDiffculty("normal");
        Assert.Equal("食べ物", Of(Slots(genres)[0], "Text"));
        Assert.Equal("遊び", Of(Slots(genres)[1], "Text"));
        Slots(genres)[0].transform.Find("GO_Button").GetComponent<Button>().onClick.Invoke();

        GameObject[] slots = Slots(stages);
        // Genre 0 of normal lists ソフトクリーム at 25Lv with 7 characters, shows コーンフレーク as cleared and
        // hides slot 2. With no money, the cover button is disabled and the bought image is grey.
        Assert.Equal("食べ物な中型重要工事：300,000均一", GetField<Text>(stages, "title_text").text);
        Assert.Equal(new[] { "25Lv", "7文字", "洋菓子店" }, new[] { Of(slots[0], "LvText"), Of(slots[0], "mojiText"), Of(slots[0], "SponnserText") });
        Assert.False(Kanryo(slots[0]));
        Assert.True(Kanryo(slots[1]));
        Assert.False(slots[2].activeSelf);
        Assert.False(slots[0].transform.Find("button_image_block/button_image_block_cover").GetComponent<Button>().interactable);
        Assert.Equal(Color.gray, slots[0].transform.Find("button_image_block/GO_bought_Button").GetComponent<Image>().color);
        Assert.Equal(Text("UI_charactor_text/UI_standard_nomoney"), phaseManager.message);

        // A stage click stores the word, "normal", the "standard" play mode and difficulty number
        // 1, and shows the start line.
        slots[0].transform.Find("GO_Button").GetComponent<Button>().onClick.Invoke();
        Assert.Equal("ソフトクリーム", StageManager.stage_name);
        Assert.Equal("normal", StageManager.stage_difficulty);
        Assert.Equal("standard", StageManager.stage_playmode);
        Assert.Equal(1, phaseManager.stage_difficulty_number);
        Assert.Equal(Text("UI_charactor_text/UI_standard_start"), phaseManager.message);
    }

    [Fact]
    public void An_affordable_stage_opens_again_after_a_dearer_genre_was_shown()
    {
        var (genres, stages) = Menu();
        // 450,000 is below the expert tier price of 600,000 but covers the normal price of
        // 300,000. Showing expert first and normal second checks that the cover button and the
        // image colour are reset for each listing, not kept from the dearer genre.
        SaveDataManager.SetPlayMoney(450000);

        genres.SetSelectDiffculty("expert");
        Slots(genres)[0].transform.Find("GO_Button").GetComponent<Button>().onClick.Invoke();
        genres.SetSelectDiffculty("normal");
        Slots(genres)[0].transform.Find("GO_Button").GetComponent<Button>().onClick.Invoke();

        GameObject slot = Slots(stages)[0];
        Assert.True(slot.transform.Find("button_image_block/button_image_block_cover").GetComponent<Button>().interactable);
        Assert.Equal(Color.white, slot.transform.Find("button_image_block/GO_bought_Button").GetComponent<Image>().color);
    }

    [Fact]
    public void The_tutorial_sheet_is_free_and_plays_as_practice()
    {
        var (_, stages) = Menu();

        // The practice sheet has no lock block. Its stage ツミキ plays as practice with 150 concrete,
        // the practice row from the stage setup tables.
        stages.SetObjectToMain("practice");
        Host.Step(0.1f);

        GameObject[] slots = Slots(stages);
        Assert.Equal("試用工事：ジャンル「中途リアル社」", GetField<Text>(stages, "title_text").text);
        Assert.False(slots[0].transform.Find("button_image_block").gameObject.activeSelf);
        slots[1].transform.Find("GO_Button").GetComponent<Button>().onClick.Invoke();
        Assert.Equal("ツミキ", StageManager.stage_name);
        Assert.Equal("practice", StageManager.stage_difficulty);
        Assert.Equal(150, StageManager.now_concrete);
    }

    [Fact]
    public void A_genre_gets_its_clear_mark_when_its_own_stages_are_cleared()
    {
        // ソフトクリーム and コーンフレーク are the two stages listed under genre 0 of normal. Clearing both
        // marks genre 0 and leaves genre 1 unmarked.
        var (genres, _) = Menu();
        SaveDataManager.SetPlayScore("ソフトクリーム", 3f);
        SaveDataManager.SetPlayScore("コーンフレーク", 3f);

        genres.SetSelectDiffculty("normal");

        Assert.True(Kanryo(Slots(genres)[0]));
        Assert.False(Kanryo(Slots(genres)[1]));
    }

    [Fact]
    public void The_special_extra_sheet_lists_its_master_word_stages()
    {
        var (_, stages) = Menu();

        // The special extra sheet fills slot 0 with 商店街 at 71Lv and leaves slot 2 inactive.
        stages.SetObjectToMain("specialextra_Boss");

        GameObject[] slots = Slots(stages);
        Assert.True(slots[0].activeSelf);
        Assert.Equal("商店街", Of(slots[0], "SponnserText"));
        Assert.Equal("71Lv", Of(slots[0], "LvText"));
        Assert.False(slots[2].activeSelf);
    }

    [Fact]
    public void The_price_tier_comes_from_the_sheet_name()
    {
        // UI_select_sheet_name is static, so each case sets it first. practice costs 0, expert_1
        // maps to tier 2 and 600,000, specialextra_Boss costs 1,500,000, and an unrecognised name
        // falls back to tier 0.
        UIManager.UI_select_sheet_name = "practice";
        Assert.Equal(0, UIManager.GetStandardPrice());
        UIManager.UI_select_sheet_name = "expert_1";
        Assert.Equal(2, UIManager.GetStandardPriceNumber());
        Assert.Equal(600000, UIManager.GetStandardPrice());
        UIManager.UI_select_sheet_name = "specialextra_Boss";
        Assert.Equal(1500000, UIManager.GetStandardPrice());
        UIManager.UI_select_sheet_name = "unknown_1";
        Assert.Equal(0, UIManager.GetStandardPriceNumber());
    }
}
