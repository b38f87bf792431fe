using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The play scene as the engine would hold it: the stage root with its camera and crane, the
/// controller, the play canvas with its overlays and popup spawner, and plain part prefabs.
/// </summary>
public abstract class PlayScene : GameTest
{
    protected GameObject root, mainCamera, crane, controller, canvas, player, fail, success;
    protected UI_log_spawn log;

    static readonly string[] popups = { "Log_image_neko_in", "Log_image_neko_out", "Log_image_kami_in", "Log_image_kami_out", "Log_image_parts_in", "Log_image_parts_out", "Log_image_fixed" };

    /// <summary>The popup spawner of the play canvas, with its popup prefabs.</summary>
    protected static UI_log_spawn LogSpawner()
    {
        var spawner = Make("Log_spawner", typeof(UI_log_spawn)).GetComponent<UI_log_spawn>();
        spawner.Log_image = Array.ConvertAll(popups, name =>
        {
            GameObject popup = Prefab(name);
            popup.transform.localPosition = new Vector3(0, -40, 0);
            Child(popup, "Text", typeof(Text));
            return popup;
        });
        SetField(spawner, "curve", new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)));
        return spawner;
    }

    /// <summary>A part prefab for each katakana of the word: a tinted body with walls and anchor points for cages.</summary>
    protected static void RegisterPlayParts(string word)
    {
        GameObject[] walls = new GameObject[6];
        for (int i = 0; i < walls.Length; i++) walls[i] = Prefab("wall_" + i, typeof(FixedJoint2D));
        foreach (char c in word)
        {
            string path = "Prefabs/parts/" + c;
            if (Resources.Load(path) != null) continue;
            GameObject part = Prefab(c.ToString(), typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(AudioSource), typeof(BoxCollider2D), typeof(parts_object), typeof(Parts_spawner));
            part.tag = "Parts";
            var spawner = part.GetComponent<Parts_spawner>();
            spawner.wall = walls;
            spawner.wall_xs = walls;
            spawner.moji_color = new[] { Color.white, Color.gray, Color.magenta, Color.white, Color.gray, Color.magenta };
            spawner.kago_point = new[] { new Vector2(-0.5f, 0.5f), new Vector2(0.5f, 0.5f) };
            Host.Register(path, part);
        }
        if (Resources.Load("Prefabs/kago") == null) Host.Register("Prefabs/kago", Prefab("kago", typeof(FixedJoint2D)));
        if (Resources.Load("Prefabs/kamidana") == null) Host.Register("Prefabs/kamidana", Prefab("kamidana", typeof(FixedJoint2D)));
    }

    /// <summary>Builds the scene for the word and sets the stage up as the menu does; the first frame is not yet stepped.</summary>
    protected void Play(string word, string difficulty = "")
    {
        MakeManagers();
        RegisterPlayParts(word);
        StageManager.stage_name = word;
        StageManager.stage_difficulty = difficulty;
        StageManager.SetStageParts();

        root = Make("Stage");
        mainCamera = Child(root, "Main Camera", typeof(Camera), typeof(Main_camera_controll));
        mainCamera.tag = "MainCamera";
        SetField(mainCamera.GetComponent<Main_camera_controll>(), "curve", new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)));
        crane = Child(mainCamera, "CraneObject", typeof(DistanceJoint2D), typeof(Rigidbody2D), typeof(AudioSource), typeof(crane_object));
        crane.transform.localPosition = new Vector3(2, 3, 0);
        controller = Child(root, "Controller", typeof(PlayFunction), typeof(PlayController));
        GameObject up = Child(controller, "UP"), down = Child(controller, "Down");
        Child(Child(controller, "Controller"), "cameraDown_Button", typeof(UnityEngine.EventSystems.EventTrigger));
        SetField(controller.GetComponent<PlayController>(), "UP", up);
        SetField(controller.GetComponent<PlayController>(), "Down", down);

        canvas = Make("Canvas_parent", typeof(UI_PlayCanvasFunction));
        var overlays = canvas.GetComponent<UI_PlayCanvasFunction>();
        player = Child(canvas, "Canvas_play");
        fail = Child(canvas, "Canvas_fail", typeof(Animator));
        success = Child(canvas, "Canvas_success", typeof(Animator));
        GameObject pause = Child(canvas, "Canvas_pouse", typeof(Animator));
        GameObject pauseImages = Child(pause, "images");
        Child(pauseImages, "image_0", typeof(Animator));
        fail.SetActive(false);
        success.SetActive(false);
        pause.SetActive(false);
        SetField(overlays, "play_object", player);
        SetField(overlays, "fail_object", fail);
        SetField(overlays, "success_object", success);
        SetField(overlays, "pouse_object", pause);
        SetField(overlays, "pouse_image_object", pauseImages);
        log = LogSpawner();
        phaseManager.setPhaseStart();
    }

    protected const float frame = 0.02f;

    /// <summary>Steps frames until the phase is reached, failing past the time limit.</summary>
    protected void Until(string phase, float limit = 10f)
    {
        for (float t = 0; phaseManager.Phase != phase; t += frame)
        {
            Assert.True(t < limit, "phase " + phase + " not reached; still " + phaseManager.Phase);
            Host.Step(frame);
        }
    }

    /// <summary>The player presses the crane button: the hanging part drops.</summary>
    protected void Drop() { controller.GetComponent<PlayController>().SetClaneOff(); }

    /// <summary>The physics reports the falling part resting on another.</summary>
    protected static void Touch(GameObject part, GameObject other) { part.SendMessage("OnCollisionStay2D", new Collision2D(other)); }
}
