/*
 * Fills the saved history of cleared stages and builds a history screen holding a single template
 * row. It then checks paging, row texts, clear marks and replaying a row. Screen wires the
 * screen's fields and steps once so the screen starts, and Row and CountActive read the rows back.
 * Rows are listed newest first, ten to a page, and paging wraps at both ends.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The paged history of cleared stages.</summary>
public class HistoryTests : GameTest
{
    /// <summary>
    /// 23 letters, one per saved stage. Stage i is named kana[i] followed by the same two-letter
    /// suffix.
    /// </summary>
    const string kana = "アイウエオカキクケコサシスセソタチツテトナニヌ";

    [Fact]
    public void History_pages_wrap_both_ways_and_a_row_replays_as_a_request()
    {
        MakeManagers();
        // 23 entries make three pages of 10, 10 and 3 rows.
        for (int i = 0; i < 23; i++)
        {
            StageManager.stage_name = kana[i] + "ロロ";
            StageManager.sponsor_name = "会社" + i;
            SaveDataManager.SetPlayAllList();
        }
        // Only stage 19 has a score. Page 1 holds stages 22 down to 13, newest first, so row 3
        // shows the clear mark.
        SaveDataManager.SetPlayScore("トロロ", 2f);

        UI_display_menu_alllist list = Screen(out GameObject rows, out _);
        GameObject screen = list.gameObject;

        Assert.Equal(Text("UI_menu_text/UI_alllist_select_work"), screen.transform.Find("Text").GetComponent<Text>().text);
        Assert.Equal("1/3", list.page_Text.text);
        Assert.Equal(10, rows.transform.childCount);
        Assert.Equal("ヌロロ", Row(rows, 0, "stage_text"));
        Assert.Equal("広告主 会社22 2レベル 3文字", Row(rows, 0, "score_text"));
        Assert.True(rows.transform.Find("button_image_stage_3/GO_Button/kanryo").gameObject.activeSelf);
        Assert.False(rows.transform.Find("button_image_stage_0/GO_Button/kanryo").gameObject.activeSelf);

        list.SetNext();
        list.SetNext();
        Assert.Equal("3/3", list.page_Text.text);
        Assert.Equal(3, CountActive(rows));
        // The last page holds stages 2, 1 and 0, so its third row is stage 0. The other seven row
        // copies are hidden.
        Assert.Equal("アロロ", Row(rows, 2, "stage_text"));
        list.SetNext();
        Assert.Equal("1/3", list.page_Text.text);
        list.SetBefore();
        Assert.Equal("3/3", list.page_Text.text);
        list.SetBefore();
        Assert.Equal("2/3", list.page_Text.text);
        // Page 2 starts at stage 12.
        Assert.Equal("スロロ", Row(rows, 0, "stage_text"));

        // Row 6 of page 2 is stage 6. Clicking it loads that stage and sponsor in request mode,
        // spelled riquest as the script stores it.
        rows.transform.Find("button_image_stage_6").GetComponent<Button>().onClick.Invoke();
        Assert.Equal("キロロ", StageManager.stage_name);
        Assert.Equal("会社6", StageManager.sponsor_name);
        Assert.Equal("riquest", StageManager.stage_playmode);
        Assert.Equal(Text("UI_charactor_text/UI_request_start"), phaseManager.message);
    }

    [Fact]
    public void Each_row_shows_the_clear_mark_of_its_own_stage_on_every_page()
    {
        MakeManagers();
        for (int i = 0; i < 11; i++)
        {
            StageManager.stage_name = kana[i] + "ロロ";
            SaveDataManager.SetPlayAllList();
        }
        // 11 entries make two pages, and stage 0 is the only row on page 2. Row 0's mark is off on
        // page 1 and on after paging, so the mark follows the stage and not the row slot.
        SaveDataManager.SetPlayScore("アロロ", 2f);
        UI_display_menu_alllist list = Screen(out GameObject rows, out _);
        Assert.False(rows.transform.Find("button_image_stage_0/GO_Button/kanryo").gameObject.activeSelf);

        list.SetNext();
        Assert.Equal("アロロ", Row(rows, 0, "stage_text"));
        Assert.True(rows.transform.Find("button_image_stage_0/GO_Button/kanryo").gameObject.activeSelf);
    }

    /// <summary>The history screen: its caption, the rows' container with row 0, the page text and the paging buttons, started.</summary>
    static UI_display_menu_alllist Screen(out GameObject rows, out GameObject paging)
    {
        GameObject screen = Make("alllist", typeof(UI_display_menu_alllist));
        var list = screen.GetComponent<UI_display_menu_alllist>();
        Child(screen, "Text", typeof(Text));
        rows = Child(screen, "Content", typeof(RectTransform));
        // Only row 0 is built here; the test expects the screen to copy it up to a full page of
        // ten.
        GameObject row = Child(rows, "button_image_stage_0", typeof(RectTransform), typeof(Button));
        foreach (string text in new[] { "description_text", "stage_text", "score_text" }) Child(row, text, typeof(Text));
        Child(Child(row, "GO_Button"), "kanryo");
        SetField(list, "parent_object", rows);
        // Ten rows per page.
        list.page_next_int = 10;
        list.page_Text = Make("page_Text", typeof(Text)).GetComponent<Text>();
        paging = Make("paging");
        list.next_button = Child(paging, "next", typeof(Button));
        list.before_button = Child(paging, "before", typeof(Button));
        // One step lets the screen start and fill itself.
        Host.Step(0.1f);
        return list;
    }

    static string Row(GameObject rows, int n, string text)
    {
        return rows.transform.Find("button_image_stage_" + n + "/" + text).GetComponent<Text>().text;
    }

    static int CountActive(GameObject rows)
    {
        int n = 0;
        foreach (Transform t in rows.transform) if (t.gameObject.activeSelf) n++;
        return n;
    }

    [Fact]
    public void An_empty_history_or_a_single_page_hides_the_paging_and_shows_no_page_number()
    {
        MakeManagers();
        // With no history, the paging group is hidden and the page text is empty. One entry gives
        // the same result, with a single row and no clear mark.
        UI_display_menu_alllist empty = Screen(out _, out GameObject emptyPaging);
        Assert.False(emptyPaging.activeSelf);
        Assert.Equal(string.Empty, empty.page_Text.text);

        StageManager.stage_name = "ツミキ";
        SaveDataManager.SetPlayAllList();
        UI_display_menu_alllist list = Screen(out GameObject rows, out GameObject paging);
        GameObject row = rows.transform.Find("button_image_stage_0").gameObject;

        Assert.False(paging.activeSelf);
        Assert.Equal(string.Empty, list.page_Text.text);
        Assert.Equal(1, rows.transform.childCount);
        Assert.False(row.transform.Find("GO_Button/kanryo").gameObject.activeSelf);
    }
}
