using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>Job 18: scene changes and their music.</summary>
public class SceneChangeTests : GameTest
{
    [Fact]
    public void The_logo_moves_on_to_the_title_with_the_menu_music()
    {
        SceneManager.LoadScene("logo");
        Host.Step(0.1f);
        MakeManagers();
        GameObject audio = Make("AudioManager", typeof(AudioSource), typeof(AudioManager));
        var music = audio.GetComponent<AudioManager>();
        music.menu_BGM = new AudioClip();
        music.easy_BGM = new AudioClip();
        GameObject panel = Make("SceneChange", typeof(Animator), typeof(UI_Menu_SceneChange));
        Child(panel, "UI_select_image", typeof(Image));

        Host.Run(5.5f);
        Assert.True(panel.GetComponent<Animator>().GetBool("close"));
        Assert.Same(music.menu_BGM, audio.GetComponent<AudioSource>().clip);
        Assert.False(audio.GetComponent<AudioSource>().enabled);

        panel.SendMessage("SetDownAnime");
        Host.Step(0.1f);
        Assert.Equal("Title", SceneManager.GetActiveScene().name);
    }
}
