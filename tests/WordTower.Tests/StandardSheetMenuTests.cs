using UnityEngine;
using UnityEngine.UI;

/// <summary>Job 3: standard stages chosen from the stage sheet.</summary>
public class StandardSheetMenuTests : GameTest
{
    /// <summary>A list slot as the scene holds it: a button with its clear mark, and the texts the scripts read.</summary>
    static GameObject Slot(GameObject list, int n)
    {
        GameObject slot = Child(list, "select_" + n);
        GameObject button = Child(slot, "GO_Button", typeof(Button));
        Child(button, "kanryo");
        Child(slot, "Text", typeof(Text));
        Child(slot, "LvText", typeof(Text));
        Child(slot, "mojiText", typeof(Text));
        Child(slot, "SponnserText", typeof(Text));
        GameObject block = Child(slot, "button_image_block");
        Child(block, "button_image_block_cover", typeof(Button));
        Child(block, "GO_bought_Button", typeof(Image));
        return slot;
    }

    static (UI_select_standard_select genres, UI_select_standard_select_main stages) Menu()
    {
        MakeManagers();
        GameObject mainObject = Make("select_main", typeof(UI_select_standard_select_main));
        var stages = mainObject.GetComponent<UI_select_standard_select_main>();
        SetField(stages, "title_text", Make("title", typeof(Text)).GetComponent<Text>());
        SetField(stages, "select_objects", new[] { Slot(mainObject, 0), Slot(mainObject, 1), Slot(mainObject, 2) });

        GameObject genreObject = Make("select", typeof(UI_select_standard_select));
        var genres = genreObject.GetComponent<UI_select_standard_select>();
        SetField(genres, "title_text", Make("title", typeof(Text)).GetComponent<Text>());
        SetField(genres, "select_objects", new[] { Slot(genreObject, 0), Slot(genreObject, 1) });
        SetField(genres, "next_object", mainObject);
        Host.Step(0.1f);
        return (genres, stages);
    }

    static bool Kanryo(GameObject slot) { return slot.transform.Find("GO_Button/kanryo").gameObject.activeSelf; }

    [Fact]
    public void A_genre_gets_its_clear_mark_when_its_own_stages_are_cleared()
    {
        var (genres, _) = Menu();
        SaveDataManager.SetPlayScore("ソフトクリーム", 3f);
        SaveDataManager.SetPlayScore("コーンフレーク", 3f);

        genres.SetSelectDiffculty("normal");

        GameObject[] slots = GetField<GameObject[]>(genres, "select_objects");
        Assert.True(Kanryo(slots[0]));
        Assert.False(Kanryo(slots[1]));
    }

    [Fact]
    public void The_special_extra_sheet_lists_its_master_word_stages()
    {
        var (_, stages) = Menu();

        stages.SetObjectToMain("specialextra_Boss");

        GameObject[] slots = GetField<GameObject[]>(stages, "select_objects");
        Assert.True(slots[0].activeSelf);
        Assert.Equal("商店街", slots[0].transform.Find("SponnserText").GetComponent<Text>().text);
        Assert.Equal("71Lv", slots[0].transform.Find("LvText").GetComponent<Text>().text);
        Assert.False(slots[2].activeSelf);
    }
}
