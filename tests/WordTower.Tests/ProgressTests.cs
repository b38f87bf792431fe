/*
 * Exercises SaveDataManager's stored progress. Values written in one run must survive Host.Reset
 * and Restore and be read again once a new SaveDataManager is made. The other tests cover the
 * capped history list, the capped counters, records that wait for a finished stage, and reset.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>Progress is saved through SaveDataManager and read back by a new run.</summary>
public class ProgressTests : GameTest
{
    [Fact]
    public void Progress_saved_in_one_run_is_read_back_by_the_next_Awake()
    {
        Make("SaveDataManager", typeof(SaveDataManager));
        // Money adds up: 9,999,000 plus 5,000 would be 10,004,000, but 9,999,999 is expected back,
        // so the total is capped.
        SaveDataManager.SetPlayMoney(9999000);
        SaveDataManager.SetPlayMoney(5000);
        // Level keeps the higher value: 12 and then 5 reads back as 12.
        SaveDataManager.SetPlayLevel(12);
        SaveDataManager.SetPlayLevel(5);
        SaveDataManager.SetBoughtStage("コロコロ");
        StageManager.stage_name = "ハシゴ";
        // Scoring ハシゴ marks it cleared after the restart, while the bought コロコロ stays uncleared.
        SaveDataManager.SetPlayScore("ハシゴ", 7.5f);
        SaveDataManager.SetPlayAllList();

        // Reset followed by Restore stands for a new run; only what SaveDataManager stored is
        // expected back.
        Host.Reset();
        Restore();
        Make("SaveDataManager", typeof(SaveDataManager));

        Assert.Equal(9999999, SaveDataManager.GetPlayMoney());
        Assert.Equal(12, SaveDataManager.GetPlayLevel());
        Assert.True(SaveDataManager.GetBoolBoughtStage("コロコロ"));
        Assert.False(SaveDataManager.GetBoolClearStage("コロコロ"));
        Assert.True(SaveDataManager.GetBoolClearStage("ハシゴ"));
        Assert.Equal(7.5f, SaveDataManager.GetPlayScore("ハシゴ"));
        Assert.Equal("ハシゴ,コロコロ,演習用ステージ「コロコロ」,中途リアル社(カナ)", SaveDataManager.clear_stage_alllist[0]);
    }

    [Fact]
    public void History_moves_a_repeat_to_the_front_and_keeps_at_most_200()
    {
        // 200 entries fill the history; adding W150 again leaves 200 entries with one W150, now
        // first, and the new W200 pushes out the oldest, W0.
        for (int i = 0; i < 200; i++)
        {
            StageManager.stage_name = "W" + i;
            SaveDataManager.SetPlayAllList();
        }
        StageManager.stage_name = "W150";
        SaveDataManager.SetPlayAllList();
        Assert.Equal(200, SaveDataManager.clear_stage_alllist.Count);
        Assert.StartsWith("W150,", SaveDataManager.clear_stage_alllist[0]);
        Assert.Single(SaveDataManager.clear_stage_alllist.FindAll(s => s.StartsWith("W150,")));

        StageManager.stage_name = "W200";
        SaveDataManager.SetPlayAllList();
        Assert.Equal(200, SaveDataManager.clear_stage_alllist.Count);
        Assert.DoesNotContain(SaveDataManager.clear_stage_alllist, s => s.StartsWith("W0,"));
    }

    [Fact]
    public void Counters_are_shown_capped_and_records_wait_for_a_finished_stage()
    {
        // Values are written straight to SaveData: PlayGame reads as 999 and FallPoint as 9999,
        // yet the stored count keeps growing, so 1200 plus one is 1201.
        SaveData.SetInt("PlayGame", 1200);
        SaveData.SetInt("FallPoint", 12000);
        Assert.Equal(999, SaveDataManager.GetPlayGame());
        Assert.Equal(9999, SaveDataManager.GetFallPoint());
        SaveDataManager.SetPlayGamePlusOne();
        Assert.Equal(1201, SaveData.GetInt("PlayGame", 0));

        // Until SetFinishedPointPlusOne runs, the stored height of 3 reads as 0 with the stage
        // name なし; afterwards the 3 is kept over the lower 2.
        SaveData.SetFloat("HighHeight", 3f);
        Assert.Equal(0, SaveDataManager.GetHighHeight());
        Assert.Equal("なし", SaveDataManager.GetHighHeightStageName());

        SaveDataManager.SetFinishedPointPlusOne();
        SaveDataManager.SetFinishedPointPlusOne();
        StageManager.stage_name = "ハシゴ";
        SaveDataManager.SetHighHeight(2f);
        // Setting 500 twice leaves 500 and records the current stage_name as the holder.
        SaveDataManager.SetHighScore(500);
        SaveDataManager.SetHighScore(500);
        Assert.Equal(3f, SaveDataManager.GetHighHeight());
        Assert.Equal(500, SaveDataManager.GetHighScore());
        Assert.Equal("ハシゴ", SaveDataManager.GetHighScoreStageName());
    }

    [Fact]
    public void Reset_wipes_money_and_stages()
    {
        SaveDataManager.SetPlayMoney(300);
        SaveDataManager.SetBoughtStage("コロコロ");
        // SetPlayReset brings money to 0 and forgets bought stages.
        SaveDataManager.SetPlayReset();
        Assert.Equal(0, SaveDataManager.GetPlayMoney());
        Assert.False(SaveDataManager.GetBoolBoughtStage("コロコロ"));
    }
}
