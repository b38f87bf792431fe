/*
 * Checks how StageManager derives a stage from its word and how it grades heights and reports
 * kill-zone sides. The word sets the level, difficulty, target height, concrete, wall, parts bonus
 * and the order of the word's parts. RegisterParts supplies the character parts before
 * SetStageParts reads them. The StageManager members used here are static, so each test sets the
 * values it relies on.
 */
using UnityEngine;

/// <summary>A word sets up the stage, and its parts hang from the last character back.</summary>
public class StageSetupTests : GameTest
{
    [Fact]
    public void A_word_sets_the_stage_from_its_level_and_its_parts_from_the_last_character()
    {
        Make("StageManager", typeof(StageManager));
        Make("PlayManager", typeof(PlayManager));
        RegisterParts("トーナメント");
        StageManager.stage_name = "トーナメント";

        // One call fills every derived field from stage_name.
        StageManager.SetStageParts();

        Assert.Equal(27, StageManager.stage_moji_level);
        Assert.Equal("normal", StageManager.stage_difficulty);
        Assert.Equal(12f, StageManager.target_height);
        Assert.Equal(80, StageManager.now_concrete);
        Assert.Equal(17f, StageManager.target_wall);
        Assert.Equal(25, StageManager.target_parts_bonus);
        // stage_parts runs from the last character back to the first, with ー as a part of its own.
        // next_parts is the first entry of the list, which is the word's last character.
        Assert.Equal(new[] { "ト", "ン", "メ", "ナ", "ー", "ト" }, PlayManager.instance.stage_parts.ConvertAll(p => p.name));
        Assert.Same(PlayManager.instance.stage_parts[0], PlayManager.next_parts);
    }

    [Fact]
    public void Difficulty_comes_from_the_level_thresholds_and_picks_its_row_of_the_tables()
    {
        Make("PlayManager", typeof(PlayManager));
        string Setup(string word, string difficulty)
        {
            RegisterParts(word);
            StageManager.stage_name = word;
            StageManager.stage_difficulty = difficulty;
            StageManager.SetStageParts();
            return StageManager.stage_difficulty + " " + StageManager.target_height.ToString("0.##") + " " + StageManager.now_concrete + " " + StageManager.target_wall + " " + StageManager.target_parts_bonus;
        }

        // An empty difficulty lets the level choose the row; a preset "practice" overrides it even
        // for the longest word. Concrete, wall and bonus follow the row, but the height varies
        // within a row: normal gives 14 here and 12 for トーナメント.
        Assert.Equal("easy 10.5 100 17 35", Setup("アイスクリーム", ""));
        Assert.Equal("normal 14 80 17 25", Setup("ソフトクリーム", ""));
        Assert.Equal("expart 21.6 50 16 20", Setup("ジェットコースター", ""));
        Assert.Equal("super 36.4 50 16 15", Setup("ストロベリーショートケーキ", ""));
        Assert.Equal("special 49.6 35 15 10", Setup("ジェットコースターノトーナメント", ""));
        Assert.Equal("practice 16 150 18 40", Setup("ジェットコースターノトーナメント", "practice"));
        // GetLevel throws KeyNotFoundException for "abc", so callers must pass a word it can look
        // up.
        Assert.Equal("特大", StageManager.GetDifficultyDisplayStageName("ストロベリーショートケーキ"));
        Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => StageManager.GetLevel("abc"));
    }

    [Fact]
    public void Height_grades_and_kill_zone_sides()
    {
        // Each GetGoodHeight call regrades from now_height: 1, 4 and 6 give 可, 高 and 超. After
        // SetGoodHeightSub and SetGoodHeight ran at 6, a height of 8 returns 2, which is 8 less 6,
        // and grades 良. SetGoodPreHeight then gives 再, and the return value is 8.
        StageManager.now_height = 1f;
        StageManager.GetGoodHeight();
        Assert.Equal("可", StageManager.GetGoodHeightString());
        StageManager.now_height = 4f;
        StageManager.GetGoodHeight();
        Assert.Equal("高", StageManager.GetGoodHeightString());
        StageManager.now_height = 6f;
        StageManager.GetGoodHeight();
        Assert.Equal("超", StageManager.GetGoodHeightString());
        Assert.True(StageManager.GetBoolHeightSuper());
        StageManager.SetGoodHeightSub();
        StageManager.SetGoodHeight();
        StageManager.now_height = 8f;
        Assert.Equal(2f, StageManager.GetGoodHeight());
        Assert.Equal("良", StageManager.GetGoodHeightString());
        StageManager.SetGoodPreHeight();
        Assert.Equal("再", StageManager.GetGoodHeightString());
        Assert.Equal(8f, StageManager.GetGoodHeight());

        // With target_wall 17 and an argument of 6, x = 12 gives "right", -12 gives "left" and 10
        // gives null. The kill zone on each side therefore starts somewhere between 10 and 12.
        StageManager.target_wall = 17;
        var part = new GameObject("part");
        part.transform.position = new Vector3(12, 0, 0);
        Assert.Equal("right", StageManager.GetStringKillzone(6, part));
        part.transform.position = new Vector3(-12, 0, 0);
        Assert.Equal("left", StageManager.GetStringKillzone(6, part));
        part.transform.position = new Vector3(10, 0, 0);
        Assert.Null(StageManager.GetStringKillzone(6, part));
    }
}
