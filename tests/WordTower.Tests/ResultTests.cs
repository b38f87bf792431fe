/*
 * Checks the play overlays and the result screens. The first test drives a PlayScene through the
 * opening, pause, fail and success overlays, watching Time.timeScale, the player canvas and
 * StageManager.UI_name. Result builds a success canvas for a word, mode, height and concrete count
 * with every reveal hidden. The tests then run time forward with Host.Run to see what shows and in
 * what order, what is paid and what is saved. The last test also builds a fail canvas.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>The pause, fail and success overlays, and the result and its pay.</summary>
public class ResultTests : PlayScene
{
    [Fact]
    public void Pause_stops_time_and_hides_the_player_and_the_overlays_open_on_fail_and_success()
    {
        Play("ツミキ");
        // The opening canvas is added after Play; the first step counts one game played, and a
        // click closes the opening and shows the player.
        GameObject opening = Child(canvas, "Canvas_opening", typeof(Animator), typeof(PlayOpen));
        player.SetActive(false);
        Host.Step(frame);
        Assert.Equal(1, SaveDataManager.GetPlayGame());
        TouchManager.clicked = true;
        Host.Step(frame);
        Assert.True(player.activeSelf);
        Assert.True(opening.GetComponent<Animator>().GetBool("close"));
        // SetFalseEnabled is called by name, as an animation event would be, and hides the
        // opening.
        opening.SendMessage("SetFalseEnabled");
        Assert.False(opening.activeSelf);

        var overlays = canvas.GetComponent<UI_PlayCanvasFunction>();
        // Pause sets timeScale to 0, hides the player and names the UI Pouse; closing puts 1 back
        // and sets the name to null.
        overlays.SetOpenPouse();
        Assert.Equal(0f, Time.timeScale);
        Assert.False(player.activeSelf);
        Assert.Equal("Pouse", StageManager.UI_name);
        overlays.SetClosePouse();
        Assert.Equal(1f, Time.timeScale);
        Assert.True(player.activeSelf);
        Assert.Null(StageManager.UI_name);

        overlays.SetOpenFail();
        Assert.True(fail.GetComponent<Animator>().GetBool("open"));
        Assert.Equal("Fail", StageManager.UI_name);
        // Opening success after fail leaves timeScale at 0.
        overlays.SetOpenSuccess();
        Assert.True(success.activeSelf);
        Assert.Equal("Success", StageManager.UI_name);
        Assert.Equal(0f, Time.timeScale);
    }

    PlaySuccess result;
    Transform flame;

    /// <summary>The success canvas as the scene holds it, for a stage cleared to the given height.</summary>
    void Result(string word, string mode, float height, int concrete)
    {
        MakeManagers();
        RegisterParts(word);
        StageManager.stage_name = word;
        StageManager.stage_playmode = mode;
        StageManager.SetStageParts();
        StageManager.now_height = height;
        StageManager.now_concrete = concrete;
        // Every reveal under Flame_parent starts inactive, so the tests can see when the result
        // turns it on.
        GameObject panel = Make("Canvas_success", typeof(AudioSource), typeof(PlaySuccess));
        result = panel.GetComponent<PlaySuccess>();
        result.description_Text = Make("description", typeof(Text)).GetComponent<Text>();
        result.start_Test = Make("start", typeof(Text)).GetComponent<Text>();
        GameObject f = Child(Child(panel, "UI_select_image"), "Flame_parent");
        flame = f.transform;
        Child(Child(f, "image_money"), "Text", typeof(Text));
        Child(Child(f, "image_level"), "Level_text", typeof(Text));
        GameObject score = Child(f, "button_image_score");
        foreach (string name in new[] { "height_point", "concrete_point", "all", "all_point" }) Child(score, name, typeof(Text));
        foreach (string name in new[] { "ScoreUp" }) Child(score, name).SetActive(false);
        foreach (string name in new[] { "LevelUp", "button_image_retry", "button_image_tomenu", "button_image_tweet", "button_image_tweet_together", "button_image_screenshot", "Log_massage" })
        {
            Child(f, name).SetActive(false);
        }
        // The score block starts hidden too; its labels exist so they can be read once it shows.
        score.SetActive(false);
    }

    bool Shown(string path) { return flame.Find(path).gameObject.activeSelf; }
    string Said(string path) { return flame.Find(path).GetComponent<Text>().text; }

    [Fact]
    public void A_first_standard_clear_pays_in_full_raises_the_level_and_keeps_the_records()
    {
        // 12.5 clears the 12 target. At 2.6 s the score and level-up show and the level, high
        // score, height and history are saved, but no money is paid yet.
        Result("トーナメント", "standard", 12.5f, 30);
        Host.Step(0.1f);
        Assert.Equal("中型工事完了", result.start_Test.text);
        Host.Run(2.6f);
        Assert.True(Shown("button_image_score"));
        Assert.True(Shown("LevelUp"));
        Assert.Equal(27, SaveDataManager.GetPlayLevel());
        Assert.Equal(131000, SaveDataManager.GetHighScore());
        Assert.Equal(12.5f, SaveDataManager.GetHighHeight());
        Assert.StartsWith("トーナメント,", SaveDataManager.clear_stage_alllist[0]);
        Assert.Equal(0, SaveDataManager.GetPlayMoney());

        Host.Run(2.1f);
        // By 4.7 s the 131,000 is paid and shown with a thousands separator.
        Assert.Equal(131000, SaveDataManager.GetPlayMoney());
        Assert.Equal("131,000", Said("image_money/Text"));
        // The concrete line reads count × 200: 30 pieces give 6000.
        Assert.Equal("30ヶ×200=6000", Said("button_image_score/concrete_point"));
        Assert.True(SaveDataManager.GetBoolClearStage("トーナメント"));
        Assert.False(Shown("button_image_retry"));
        // 2.1 s later the retry button shows and PlaySuccess has removed itself, so GetComponent
        // reads null.
        Host.Run(2.1f);
        Assert.True(Shown("button_image_retry"));
        Assert.Null(result.gameObject.GetComponent<PlaySuccess>());
    }

    [Fact]
    public void A_tower_exactly_at_the_target_height_is_a_clear_with_its_records()
    {
        // Height is set after Result to exactly the target; this counts as a clear with no failure
        // message, and the records take the target height.
        Result("トーナメント", "standard", 0f, 30);
        StageManager.now_height = StageManager.target_height;
        Host.Run(2.6f);
        Assert.False(Shown("Log_massage"));
        Assert.True(Shown("button_image_score"));
        Assert.Equal(StageManager.target_height, SaveDataManager.GetHighHeight());
        Assert.StartsWith("トーナメント,", SaveDataManager.clear_stage_alllist[0]);
    }

    [Fact]
    public void Pay_is_half_for_a_replay_without_a_record_seventy_percent_for_random_and_half_for_requests()
    {
        // Each call starts a fresh run and resets progress. It may save an earlier score for ツミキ,
        // then clears at 4.6 with 11 pieces and runs 5 s to read the pay.
        int Pay(string mode, float saved)
        {
            Host.Reset();
            Restore();
            SaveDataManager.SetPlayReset();
            if (saved > 0) SaveDataManager.SetPlayScore("ツミキ", saved);
            Result("ツミキ", mode, 4.6f, 11);
            Host.Run(5f);
            return SaveDataManager.GetPlayMoney();
        }

        // Full pay here is 47,100. An earlier 5 above 4.6 halves it to 23,550; an earlier 4 pays
        // in full; random pays 70%, 32,970; a request pays half and counts one answer.
        Assert.Equal(47100 / 2, Pay("standard", 5f));
        Assert.Equal(Text("standard_success"), Said("button_image_score/all"));
        Assert.Equal(47100, Pay("standard", 4f));
        Assert.Equal(47100 * 7 / 10, Pay("random", 0));
        Assert.Equal(47100 / 2, Pay("riquest", 0));
        Assert.Equal(1, SaveDataManager.GetRequestAnswerPoint());
        // After the request clear the level is still 0.
        Assert.Equal(0, SaveDataManager.GetPlayLevel());
    }

    [Fact]
    public void Below_the_target_the_result_fails_and_the_fail_screen_shows_its_buttons_after_a_click()
    {
        // At 5, under the 12 target, the failure message shows instead of the score, then the menu
        // button shows, and nothing is paid.
        Result("トーナメント", "standard", 5f, 30);
        Host.Run(2.6f);
        Assert.True(Shown("Log_massage"));
        Assert.False(Shown("button_image_score"));
        Host.Run(2.6f);
        Assert.True(Shown("button_image_tomenu"));
        Assert.Equal(0, SaveDataManager.GetPlayMoney());

        // Two steps pass before the finish message is expected to hold one of the ;-separated
        // finish_fail lines.
        Make("AudioManager", typeof(AudioSource), typeof(AudioManager));
        GameObject failPanel = Make("Canvas_fail", typeof(AudioSource), typeof(PlayFail));
        GameObject failFlame = Child(Child(failPanel, "UI_select_image"), "Flame_parent");
        foreach (string name in new[] { "button_image_retry", "button_image_tomenu", "Log_massage" }) Child(failFlame, name).SetActive(false);
        GameObject message = Make("finish", typeof(Log_finish_message));
        Text said = Child(Child(message, "Log_finish_message"), "Text", typeof(Text)).GetComponent<Text>();
        Host.Step(0.1f);
        Host.Step(0.1f);
        Assert.Contains(said.text, Text("finish_fail").Split(';'));
        Assert.False(failFlame.transform.Find("Log_massage").gameObject.activeSelf);

        // The fail message waits for a click; 2.1 s after it, the retry button shows.
        TouchManager.clicked = true;
        Host.Step(0.1f);
        Assert.True(failFlame.transform.Find("Log_massage").gameObject.activeSelf);
        Host.Run(2.1f);
        Assert.True(failFlame.transform.Find("button_image_retry").gameObject.activeSelf);
    }
}
