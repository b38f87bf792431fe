/*
 * Builds the advice log, the tutorial board, the tutorial hint animation and the success pop-ups
 * from bare objects, then drives them by setting the game's static state and stepping frames
 * through Host. That state is the phase, part number, concrete, height, mistake name and tapped
 * object. Expected advice and hint texts are read with Text from the game's text resources, so the
 * tests follow changes of wording. Shown reads the Text under the panel the log has cloned, and
 * hints are indexed in the list made by splitting tutorial_message on semicolons.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>The advice messages, the tutorial hints and the success pop-ups.</summary>
public class AdviceTests : GameTest
{
    /// <summary>
    /// A message prefab holding the Text and Image children that the log fills in its clone.
    /// </summary>
    static GameObject Panel(string name)
    {
        GameObject panel = Prefab(name);
        Child(panel, "Text", typeof(Text));
        Child(panel, "Image", typeof(Image));
        return panel;
    }

    /// <summary>A three-part easy stage and the advice log with its message prefabs.</summary>
    static GameObject AdviceLog(string difficulty)
    {
        // Parts are registered under the stage name before SetStageParts, so the stage has the
        // three parts that the part-number checks below count on.
        MakeManagers();
        RegisterParts("ツミキ");
        StageManager.stage_name = "ツミキ";
        StageManager.stage_difficulty = difficulty;
        StageManager.SetStageParts();
        StageManager.camera_object = Make("Main Camera");
        // Registered under the paths the log loads its message panels from. Shown later finds the
        // copies as "(Clone)" children of the log.
        Host.Register("Prefabs/UI_message/Log_draw_standard", Panel("Log_draw_standard"));
        Host.Register("Prefabs/UI_message/Log_draw_tutorial", Panel("Log_draw_tutorial"));
        GameObject log = Make("log", typeof(AudioSource), typeof(log_massage));
        // A real clip is given so that the alarm at part 2 can be found in the AudioSource's
        // plays.
        log.GetComponent<log_massage>().audio_alarm = new AudioClip();
        return log;
    }

    static string Shown(GameObject log, string panel = "Log_draw_standard(Clone)")
    {
        // A state change made just before is given two frames to be taken up and shown before the
        // text is read.
        Host.Step(0.02f);
        Host.Step(0.02f);
        // If no panel of that name was cloned, Find gives null and the read throws, which fails
        // the test.
        return log.transform.Find(panel + "/Text").GetComponent<Text>().text;
    }

    static string Advice(string name) { return Text("UI_advice_text/" + name); }

    [Fact]
    public void The_advice_follows_phase_mistakes_and_alarms()
    {
        GameObject log = AdviceLog("");
        Assert.Equal(Advice("UI_first"), Shown(log));
        // One child only: each new advice replaces the panel instead of stacking, and the last
        // check repeats this after six changes.
        Assert.Equal(1, log.transform.childCount);

        phaseManager.setPhaseWait();
        PlayManager.mistake_name = "mistake";
        Assert.Equal(Advice("UI_wait_mistake"), Shown(log));

        PlayManager.mistake_name = null;
        phaseManager.setPhaseDraw();
        // With the three parts of ツミキ, part number 2 brings the last-part advice and plays the
        // alarm clip.
        PlayManager.parts_number = 2;
        Assert.Equal(Advice("UI_last"), Shown(log));
        Assert.Contains(log.GetComponent<log_massage>().audio_alarm, log.GetComponent<AudioSource>().plays);

        // In the same draw phase only concrete, then height and the camera, change, so each
        // assertion isolates one alarm case: 0 concrete, 10, 90, then height 3 with the camera at
        // x -10.
        PlayManager.parts_number = 1;
        StageManager.now_concrete = 0;
        Assert.Equal(Advice("UI_alarm_concrate_zero"), Shown(log));
        StageManager.now_concrete = 10;
        Assert.Equal(Advice("UI_alarm_concrate"), Shown(log));
        StageManager.now_concrete = 90;
        Assert.Equal(Advice("UI_alarm_height"), Shown(log));
        StageManager.now_height = 3f;
        StageManager.camera_object.transform.position = new Vector3(-10, 0, 0);
        Assert.Equal(Advice("UI_alarm_parts_left"), Shown(log));
        Assert.Equal(1, log.transform.childCount);
    }

    [Fact]
    public void A_resolved_concrete_alarm_gives_way_to_the_cancel_advice()
    {
        GameObject log = AdviceLog("");
        Shown(log);
        phaseManager.setPhaseDraw();
        PlayManager.parts_number = 1;
        // Height 100 keeps the height alarm out of the way. Concrete rising from 10 to 90 then
        // turns the concrete alarm into the cancel advice.
        StageManager.now_height = 100f;
        StageManager.now_concrete = 10;
        Assert.Equal(Advice("UI_alarm_concrate"), Shown(log));
        StageManager.now_concrete = 90;
        Assert.Equal(Advice("UI_alarm_cansell"), Shown(log));
    }

    [Fact]
    public void Plenty_of_concrete_can_roll_the_fever_advice_past_the_numbered_ones()
    {
        GameObject log = AdviceLog("");
        Shown(log);
        phaseManager.setPhaseDraw();
        PlayManager.parts_number = 1;
        StageManager.now_height = 3f;
        // A large stock of concrete at a low height lets the advice be picked at random, and the
        // seed makes the pick repeatable.
        StageManager.now_concrete = 300;
        Host.Seed(31);
        // This seed's first roll is 17, one past the last numbered advice.
        Assert.Equal(Advice("UI_alarm_fever"), Shown(log));
    }

    [Fact]
    public void An_alarm_in_the_draw_after_a_mistake_keeps_the_mistake_warnings_rising()
    {
        GameObject log = AdviceLog("");
        Shown(log);
        PlayManager.parts_number = 1;
        StageManager.now_height = 100f;
        PlayManager.mistake_name = "mistake";
        // Three wait-then-draw rounds with a mistake set each time, at concrete 10, 10 and 90. A
        // frame is stepped in each phase so the log sees every change.
        foreach (int concrete in new[] { 10, 10, 90 })
        {
            phaseManager.setPhaseWait();
            Host.Step(0.02f);
            phaseManager.setPhaseDraw();
            StageManager.now_concrete = concrete;
            Host.Step(0.02f);
        }
        Assert.Equal(Advice("UI_mistake_1"), Shown(log));
    }

    [Fact]
    public void The_tutorial_hints_advance_by_part_and_by_concrete_spent()
    {
        GameObject log = AdviceLog("practice");
        // The practice difficulty chosen in AdviceLog is what brings the tutorial panel instead of
        // the standard one.
        StageManager.stage_playmode = "standard";
        Assert.Equal(Advice("play_tutorial"), Shown(log, "Log_draw_tutorial(Clone)"));

        string[] hints = Text("tutorial_message").Split(';');
        GameObject board = TutorialBoard(out Text text);
        GameObject hintsObject = Make("anime", typeof(UI_tutorial_animechild));
        GameObject first = Child(hintsObject, "hint_0"), second = Child(hintsObject, "hint_1");
        var anime = hintsObject.GetComponent<UI_tutorial_animechild>();
        // The button and its image are private fields, so they are set by reflection.
        SetField(anime, "GO_Button", Make("GO", typeof(Button), typeof(Image)).GetComponent<Button>());
        SetField(anime, "GO_Button_image", GetField<Button>(anime, "GO_Button").GetComponent<Image>());
        Host.Step(0.02f);
        Assert.Equal(hints[0], text.text);
        // The GO button is held off until the hint animation has run; after 1.6 s the first hint
        // is shown and the button opens.
        Assert.False(GetField<Button>(anime, "GO_Button").interactable);
        Host.Run(1.6f, 0.02f);
        Assert.True(first.activeSelf);
        Assert.True(GetField<Button>(anime, "GO_Button").interactable);

        // Moving to part 1 through a wait and a draw phase advances to the second hint. It also
        // swaps the active hint object and locks the button again.
        PlayManager.parts_number = 1;
        phaseManager.setPhaseWait();
        Host.Step(0.02f);
        phaseManager.setPhaseDraw();
        Host.Run(1.6f, 0.02f);
        Assert.Equal(hints[1], text.text);
        Assert.True(second.activeSelf);
        Assert.False(first.activeSelf);
        Assert.False(GetField<Button>(anime, "GO_Button").interactable);

        // Tapping the area with concrete spent brings the third hint, with one sound from the
        // board.
        TouchManager.selectedGameObject = Make("TapArea");
        StageManager.now_concrete = 100;
        Host.Step(0.02f);
        Assert.Equal(hints[2], text.text);
        Assert.Single(board.GetComponent<AudioSource>().plays);
        Assert.True(first.activeSelf);
    }

    /// <summary>
    /// The board reads its messages from the same tutorial_message text the tests split, and writes
    /// the current one into its Text child.
    /// </summary>
    static GameObject TutorialBoard(out Text text)
    {
        GameObject board = Make("tutorial", typeof(Animator), typeof(AudioSource), typeof(Log_tutorial_message));
        // txt_name is set right after Make and before any frame is stepped, so the board has it
        // when it first runs.
        board.GetComponent<Log_tutorial_message>().txt_name = "tutorial_message";
        text = Child(board, "Text", typeof(Text)).GetComponent<Text>();
        return board;
    }

    [Fact]
    public void Each_tutorial_part_pops_its_step_once_and_parts_2_and_3_show_their_hints()
    {
        MakeManagers();
        StageManager.now_concrete = 150;
        string[] hints = Text("tutorial_message").Split(';');
        GameObject board = TutorialBoard(out Text text);
        GameObject tap = Make("TapArea");
        // For part p the untapped board shows hints[2p-1], and after a tap and 25 concrete spent
        // it shows hints[2p]. For example, part 2 shows hints[3] then hints[4], with 2 plays.
        // Concrete falls 150, 125, 100, 75.
        for (int part = 1; part <= 3; part++)
        {
            PlayManager.parts_number = part;
            TouchManager.selectedGameObject = null;
            Host.Step(0.02f);
            Assert.Equal(hints[2 * part - 1], text.text);
            TouchManager.selectedGameObject = tap;
            StageManager.now_concrete -= 25;
            Host.Step(0.02f);
            Host.Step(0.02f);
            Assert.Equal(hints[2 * part], text.text);
            Assert.Equal(part, board.GetComponent<AudioSource>().plays.Count);
        }
    }

    [Fact]
    public void Success_pop_ups_show_once_a_phase_with_their_sounds()
    {
        MakeManagers();
        RegisterParts("ツミキ");
        StageManager.stage_name = "ツミキ";
        StageManager.SetStageParts();
        GameObject log = Make("success_log", typeof(AudioSource), typeof(UI_Success_log));
        var popups = log.GetComponent<UI_Success_log>();
        // Every public GameObject field gets a hidden child of the same name, so the test can see
        // which pop-up the script turns on.
        foreach (var field in typeof(UI_Success_log).GetFields())
        {
            if (field.FieldType != typeof(GameObject)) continue;
            GameObject popup = Child(log, field.Name);
            popup.SetActive(false);
            field.SetValue(popups, popup);
        }
        // The mistake pop-up's child carries the animator and the script that writes the part
        // number.
        var child = Child(popups.mitake_object, "child", typeof(Animator), typeof(UI_Success_log_child)).GetComponent<UI_Success_log_child>();
        child.parts_number_text = Make("number", typeof(Text)).GetComponent<Text>();
        popups.audio_good = new AudioClip();
        popups.audio_mistake = new AudioClip();
        popups.audio_fanfale = new AudioClip();

        // Entering the wait phase shows the success pop-up with the good sound.
        phaseManager.setPhaseWait();
        Host.Step(0.02f);
        Host.Step(0.02f);
        Assert.True(popups.success_object.activeSelf);
        Assert.Equal(new[] { popups.audio_good }, log.GetComponent<AudioSource>().plays);

        // A mistake in the build phase at part 1 shows the mistake pop-up and starts its
        // animation.
        phaseManager.setPhaseBuild();
        PlayManager.mistake_name = "mistake";
        PlayManager.parts_number = 1;
        Host.Step(0.02f);
        Assert.True(popups.mitake_object.activeSelf);
        Assert.Equal(new[] { "animarion_success_log" }, child.GetComponent<Animator>().played);
        // Called directly, as animation events would, and the text shows "2" while parts_number is
        // 1.
        child.SetAnimationStart();
        Assert.Equal("2", child.parts_number_text.text);
        child.SetAnimationStop();
        Assert.False(popups.mitake_object.activeSelf);

        // At the last part with no concrete, the zero-concrete pop-up shows instead of the
        // concrete alarm.
        phaseManager.setPhaseDraw();
        PlayManager.parts_number = 2;
        StageManager.now_concrete = 0;
        Host.Step(0.02f);
        Assert.True(popups.lastone_object.activeSelf);
        Assert.True(popups.ConcreteZero_object.activeSelf);
        Assert.False(popups.ConcreteAlarm_object.activeSelf);
    }
}
