/*
 * Drives the scene-change panel and the music manager through the logo, title and play scenes, and
 * checks which clip is loaded, when the audio source is switched on and which scene ends up
 * active. Each test builds its objects with the GameTest helpers and advances the simulated clock
 * with Host.Step or Host.Run. SetDownAnime is sent by message, as the closing animation would send
 * it, because the scene switch waits for it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>Scene changes and their music.</summary>
public class SceneChangeTests : GameTest
{
    [Fact]
    public void The_logo_moves_on_to_the_title_with_the_menu_music()
    {
        // The logo scene is loaded and one step run before the managers and panel are made, so the
        // test starts from that scene.
        SceneManager.LoadScene("logo");
        Host.Step(0.1f);
        MakeManagers();
        GameObject audio = Make("AudioManager", typeof(AudioSource), typeof(AudioManager));
        var music = audio.GetComponent<AudioManager>();
        music.menu_BGM = new AudioClip();
        music.easy_BGM = new AudioClip();
        GameObject panel = Make("SceneChange", typeof(Animator), typeof(UI_Menu_SceneChange));
        Child(panel, "UI_select_image", typeof(Image));

        // After 5.5 simulated seconds the panel's "close" flag is set and the menu clip is already
        // on the source. The source is still disabled at this point. The last test shows that
        // SetOpenedAnime is what enables it.
        Host.Run(5.5f);
        Assert.True(panel.GetComponent<Animator>().GetBool("close"));
        Assert.Same(music.menu_BGM, audio.GetComponent<AudioSource>().clip);
        Assert.False(audio.GetComponent<AudioSource>().enabled);

        // The active scene becomes Title only after the closing animation's end message and one
        // more step.
        panel.SendMessage("SetDownAnime");
        Host.Step(0.1f);
        Assert.Equal("Title", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void A_scene_with_its_own_music_manager_keeps_the_music_on_the_first()
    {
        GameObject audio = Make("AudioManager", typeof(AudioSource), typeof(AudioManager));
        audio.GetComponent<AudioManager>().menu_BGM = new AudioClip();
        Host.Step(0.1f);
        SceneManager.LoadScene("Title");
        Host.Step(0.1f);
        GameObject second = Make("AudioManager", typeof(AudioSource), typeof(AudioManager));
        Host.Step(0.1f);

        // Unity's overloaded == reports a destroyed object as null, so this proves the second
        // AudioManager removed itself. The static SetChangeBGM then still drives the first
        // manager's source.
        Assert.True(second == null);
        AudioManager.SetChangeBGM("menu");
        Assert.Same(audio.GetComponent<AudioManager>().menu_BGM, audio.GetComponent<AudioSource>().clip);
    }

    [Fact]
    public void A_retry_reloads_the_scene_with_fresh_parts_and_the_picture_follows_the_mode()
    {
        SceneManager.LoadScene("Play");
        Host.Step(0.1f);
        MakeManagers();
        GameObject audio = Make("AudioManager", typeof(AudioSource), typeof(AudioManager));
        var music = audio.GetComponent<AudioManager>();
        music.normal_BGM = new AudioClip();
        GameObject panel = Make("SceneChange", typeof(Animator), typeof(UI_Menu_SceneChange));
        Image picture = Child(panel, "UI_select_image", typeof(Image)).GetComponent<Image>();
        var change = panel.GetComponent<UI_Menu_SceneChange>();
        change.standard_image = new Sprite();
        change.random_image = new Sprite();
        // With a stage name set and no play mode, the standard picture shows. Setting
        // stage_playmode to "random" swaps in the random picture on the next step, so the panel
        // rereads the mode on later steps.
        StageManager.stage_name = "トーナメント";
        Host.Step(0.1f);
        Assert.Same(change.standard_image, picture.sprite);
        StageManager.stage_playmode = "random";
        Host.Step(0.1f);
        Assert.Same(change.random_image, picture.sprite);

        // A finished phase and a time scale of 0 set up an ended game. After the reload, the
        // concrete count must be back to 80, the phase back to "start" and the time scale back to
        // 1.
        StageManager.stage_difficulty = "normal";
        StageManager.now_concrete = 3;
        phaseManager.setPhaseEnd();
        Time.timeScale = 0;
        // SetSceneName picks the clip from stage_difficulty right away, before any animation runs.
        change.SetSceneName("Play");
        Assert.Same(music.normal_BGM, audio.GetComponent<AudioSource>().clip);
        panel.SendMessage("SetDownAnime");
        Host.Step(0.1f);

        Assert.Equal("Play", SceneManager.GetActiveScene().name);
        // The panel belonged to the old scene, so it is destroyed by the reload. SetOpenedAnime is
        // still called on the kept component reference.
        Assert.True(panel == null);
        Assert.NotNull(PlayManager.instance);
        Assert.Equal(80, StageManager.now_concrete);
        Assert.Equal("start", phaseManager.Phase);
        Assert.Equal(1f, Time.timeScale);
        change.SetOpenedAnime();
        Assert.True(audio.GetComponent<AudioSource>().enabled);
    }
}
