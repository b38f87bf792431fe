/*
 * Builds play-screen widgets by hand on top of the shared managers and checks what stepped frames
 * write into them. The first test sets up a six-letter standard stage with a saved score of 10 and
 * places the main camera at (4, 9). It then adds the parameter panel, line markers, line spawner,
 * kill-zone sides, sub camera, and the opening and finish texts. After one step it reads every
 * label and position; a second step with a taller tower checks the label switch. The second test
 * starts a full PlayScene, adds the button bar and sub-camera widgets, and follows button colours
 * and camera marks through a drop and the draw phase.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>The play screen's labels, lines, buttons and cameras.</summary>
public class PlayScreenTests : PlayScene
{
    /// <summary>
    /// Adds a Text child under the parent and returns the component, for scripts that find their
    /// labels by child name rather than through a field.
    /// </summary>
    static Text Label(GameObject parent, string name) { return Child(parent, name, typeof(Text)).GetComponent<Text>(); }

    [Fact]
    public void Labels_lines_and_cameras_follow_the_stage()
    {
        // Managers, the word's part prefabs and stage_name are all in place before SetStageParts
        // is called.
        MakeManagers();
        RegisterParts("トーナメント");
        StageManager.stage_name = "トーナメント";
        StageManager.SetStageParts();
        // The 12 target minus the height of 2 set below, and this saved score of 10, both come to
        // 10, so the '10.00' readings below can't tell the two apart.
        SaveDataManager.SetPlayScore("トーナメント", 10f);
        GameObject camera = Make("Main Camera", typeof(Camera), typeof(Main_camera_color));
        camera.GetComponent<Main_camera_color>().normal_color = Color.magenta;
        camera.transform.position = new Vector3(4, 9, 0);
        // The camera is handed to StageManager; the left kill-zone side is later expected at (-17,
        // 9, 0), keeping the camera's y of 9.
        StageManager.camera_object = camera;

        GameObject panel = Make("parameter", typeof(Play_parameter));
        var parameter = panel.GetComponent<Play_parameter>();
        Label(Child(Child(panel, "Controller"), "Level_Score"), "difficulty");
        // Each name is used twice: as the field on Play_parameter and as the label's child name,
        // so the spellings must match the script as they stand.
        foreach (string field in new[] { "target_height_text", "now_teight_text", "teight_text", "concrete_num", "level", "next_parts", "remain_parts" })
        {
            SetField(parameter, field, Label(panel, field));
        }
        GameObject target = Make("LineTarget", typeof(UI_LineTarget));
        Label(target, "Text");
        GameObject now = Make("LineNow", typeof(Image), typeof(UI_LineNow));
        Label(now, "Text");
        Label(now, "good_Text");
        // Gray is only at index 1 of these four colours, so the gray expected on the line image
        // below pins that index.
        now.GetComponent<UI_LineNow>().text_color_types = new[] { Color.white, Color.gray, Color.magenta, Color.white };
        GameObject high = Make("LineHigh", typeof(UI_LineHigh));
        Label(high, "Text");
        GameObject spawner = Make("LineSpawn", typeof(UI_LineSpawn));
        // The spawner is expected to end the first frame with three children, the third at local y
        // 25 labelled '30.00m'.
        GameObject line = Prefab("line");
        line.transform.localPosition = new Vector3(0, 5, 0);
        Label(line, "Text");
        spawner.GetComponent<UI_LineSpawn>().UI_line = line;
        spawner.GetComponent<UI_LineSpawn>().line_num = 2;
        GameObject mover = Make("LineMove", typeof(UI_LineMove));
        // The mover's label starts at x 2 and is expected at x 6 after one frame.
        Label(mover, "Text").transform.position = new Vector3(2, 0, 0);
        GameObject sides = Make("kill_zone", typeof(Kill_zone_side_change));
        Child(sides, "NG_area_left");
        Child(sides, "NG_area_right");
        GameObject sub = Make("SubCamera", typeof(Camera), typeof(SubCamera));
        // The fail and success children are found by name; PlayManager is expected to pick up this
        // parent and the success child.
        GameObject canvases = Make("Canvas_parent");
        Child(canvases, "Canvas_fail");
        Child(canvases, "Canvas_success");
        var opening = Child(canvases, "Canvas_opening", typeof(PlayFlameText)).GetComponent<PlayFlameText>();
        foreach (string field in new[] { "moji_num_text", "level_num_text", "sponsor_string_text", "description_string_text" })
        {
            // These fields are public, so they are set through Type.GetField; a misspelt name
            // makes GetField return null and SetValue throw.
            typeof(PlayFlameText).GetField(field).SetValue(opening, Label(canvases, field));
        }
        var finish = Make("finish", typeof(PlayFlameFinishText)).GetComponent<PlayFlameFinishText>();
        finish.target_num_text = Label(finish.gameObject, "target");
        finish.height_num_text = Label(finish.gameObject, "height");
        // now_height is set just before the only step, so everything read in that frame sees a
        // height of 2.
        StageManager.now_height = 2f;
        Host.Step(0.02f);

        Assert.Same(canvases, PlayManager.UI_parent);
        Assert.Equal("Canvas_success", PlayManager.success_UI.name);
        // The opening shows 6 letters for the six-katakana word and the stage level of 27.
        Assert.Equal("6", opening.moji_num_text.text);
        Assert.Equal("27", opening.level_num_text.text);
        Assert.Equal(new[] { "12.00", "2.00" }, new[] { finish.target_num_text.text, finish.height_num_text.text });

        Assert.Equal("12.00", GetField<Text>(parameter, "target_height_text").text);
        Assert.Equal("27", GetField<Text>(parameter, "level").text);
        // The difficulty label is reached by path through Controller/Level_Score, the child made
        // near the start of the test.
        Assert.Equal("中型", panel.transform.Find("Controller/Level_Score/difficulty").GetComponent<Text>().text);
        Assert.Equal("80", GetField<Text>(parameter, "concrete_num").text);
        Assert.Equal("ト", GetField<Text>(parameter, "next_parts").text);
        Assert.Equal("6", GetField<Text>(parameter, "remain_parts").text);
        Assert.Equal("残り", GetField<Text>(parameter, "teight_text").text);
        Assert.Equal("10.00", GetField<Text>(parameter, "now_teight_text").text);
        Assert.Equal(7f, target.transform.position.y);
        Assert.Equal("目標12.00m", target.transform.Find("Text").GetComponent<Text>().text);
        Assert.Equal(-3f, now.transform.position.y);
        Assert.Equal("良", now.transform.Find("good_Text").GetComponent<Text>().text);
        Assert.Equal("+2.00m", now.transform.Find("Text").GetComponent<Text>().text);
        Assert.Equal(Color.gray, now.GetComponent<Image>().color);
        Assert.Equal(5f, high.transform.position.y);
        Assert.Equal("10.00m", high.transform.Find("Text").GetComponent<Text>().text);
        // A line_num of 2 still leaves three children under the spawner after the first frame.
        Assert.Equal(3, spawner.transform.childCount);
        var lines = new System.Collections.Generic.List<Transform>();
        foreach (Transform t in spawner.transform) lines.Add(t);
        Assert.Equal(25f, lines[2].localPosition.y);
        Assert.Equal("30.00m", lines[2].Find("Text").GetComponent<Text>().text);
        Assert.Equal(6f, mover.transform.Find("Text").position.x);
        Assert.Equal(new Vector3(-17, 9, 0), sides.transform.Find("NG_area_left").position);
        Assert.Equal(7f, sub.GetComponent<Camera>().orthographicSize);
        Assert.Equal(Color.magenta, camera.GetComponent<Camera>().backgroundColor);

        // At 13, above the 12 target, the second step is expected to switch the label from 残り to
        // 高さ and turn the height text magenta.
        StageManager.now_height = 13f;
        Host.Step(0.02f);
        Assert.Equal("高さ", GetField<Text>(parameter, "teight_text").text);
        Assert.Equal(Color.magenta, GetField<Text>(parameter, "now_teight_text").color);
    }

    [Fact]
    public void Buttons_grey_out_by_phase_and_the_camera_marks_show_on_request()
    {
        // Play leaves the stage at its start phase with no frame stepped, so the widgets added
        // below see that phase on their first frame.
        Play("ツミキ");
        GameObject buttons = Make("buttons", typeof(UI_ControllButton));
        var control = buttons.GetComponent<UI_ControllButton>();
        foreach (string name in new[] { "GO_button", "PASS_button", "UnlockUp_button", "UP_button", "DOWN_button" })
        {
            // Each button gets a Button, an Image and an EventTrigger, because the checks below
            // read its colour, its Button.enabled and its trigger's enabled.
            SetField(control, name, Child(buttons, name, typeof(Button), typeof(Image), typeof(EventTrigger)));
        }
        Image Look(string name) { return buttons.transform.Find(name).GetComponent<Image>(); }
        GameObject playSub = Child(canvas, "PlaySub", typeof(PlaySubCamera));
        GameObject flame = Child(Child(Child(playSub, "UI_select_image"), "Flame_parent"), "flame");
        // The frame marker starts hidden, and the SubCamera child is expected to stay inactive
        // until the marker is shown further down.
        flame.SetActive(false);
        Child(canvas, "SubCamera");
        Host.Step(frame);

        Assert.Equal(Color.white, Look("GO_button").color);
        Assert.Equal(Color.gray, Look("PASS_button").color);
        Assert.False(buttons.transform.Find("DOWN_button").GetComponent<Button>().enabled);
        Assert.False(canvas.transform.Find("SubCamera").gameObject.activeSelf);

        // After the drop, GO greys and the UP trigger is disabled; Until then steps frames until
        // the phase is 'draw', failing after ten seconds.
        Drop();
        Host.Step(frame);
        Assert.Equal(Color.gray, Look("GO_button").color);
        Assert.False(buttons.transform.Find("UP_button").GetComponent<EventTrigger>().enabled);
        Until("draw");
        Host.Step(frame);
        Assert.Equal(Color.white, Look("GO_button").color);
        Assert.Equal(Color.white, Look("UP_button").color);
        Assert.Equal(Color.gray, Look("UnlockUp_button").color);
        Assert.Equal(Color.gray, Look("PASS_button").color);

        var controller = this.controller.GetComponent<PlayController>();
        // Both camera marks are requested; UP is shown at once, but Down is expected hidden after
        // the step, once the test has disabled the cameraDown_Button trigger.
        controller.SetUpTrueCamera();
        controller.SetDownTrueCamera();
        Assert.True(GetField<GameObject>(controller, "UP").activeSelf);
        this.controller.transform.Find("Controller/cameraDown_Button").GetComponent<EventTrigger>().enabled = false;
        // Once the frame marker is shown, the SubCamera child is expected to be active after the
        // next step.
        flame.SetActive(true);
        Host.Step(frame);
        Assert.False(GetField<GameObject>(controller, "Down").activeSelf);
        Assert.True(canvas.transform.Find("SubCamera").gameObject.activeSelf);
        // SetFalseCamera hides UP straight away, without a frame step.
        controller.SetFalseCamera();
        Assert.False(GetField<GameObject>(controller, "UP").activeSelf);
    }
}
