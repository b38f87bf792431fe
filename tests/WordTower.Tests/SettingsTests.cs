/*
 * Checks the records screen's texts built from saved counters and bests, and the path of the
 * volume sliders into the audio mixer and into the values kept for a later run. The record
 * screen's Text fields are filled by reflection, with one child named after each field.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>The records screen and the volume settings.</summary>
public class SettingsTests : GameTest
{
    [Fact]
    public void The_records_screen_shows_the_saved_totals_and_bests()
    {
        // Two games played, one finished point and 12345 concrete written directly. The screen
        // shows these as "2回", "1ヶ所" and "12,345粒", the last with a thousands separator.
        SaveDataManager.SetPlayGamePlusOne();
        SaveDataManager.SetPlayGamePlusOne();
        SaveDataManager.SetFinishedPointPlusOne();
        SaveData.SetInt("ConcrePoint", 12345);
        StageManager.stage_name = "トーナメント";
        // A best height of 12.5 is recorded for the current stage name and is shown as "12.5000m",
        // with four decimals.
        SaveDataManager.SetHighHeight(12.5f);
        SaveDataManager.SetHighScore(1);
        GameObject screen = Make("record", typeof(UI_config_Record));
        var record = screen.GetComponent<UI_config_Record>();
        // Instance, Public and DeclaredOnly together pick only the fields UI_config_Record
        // declares itself, not public fields it inherits.
        foreach (var field in typeof(UI_config_Record).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly))
        {
            field.SetValue(record, Child(screen, field.Name, typeof(Text)).GetComponent<Text>());
        }
        Host.Step(0.1f);

        Assert.Equal(Text("UI_menu_text/UI_config_record"), record.Des_text.text);
        Assert.Equal("2回", record.FinishedGameText_score.text);
        Assert.Equal("1ヶ所", record.FinishedPointText_point.text);
        Assert.Equal("12,345粒", record.ConcrePointText_point.text);
        Assert.Equal("トーナメント", record.HighHeightText_stagename.text);
        Assert.Equal("12.5000m", record.HighHeightText_point.text);
        Assert.Equal("0pt", record.HighScoreText_stagename.text);
        Assert.Equal(string.Empty, record.HighScoreText_point.text);
    }

    [Fact]
    public void Slider_volumes_go_to_the_mixer_in_decibels_and_are_kept_for_the_next_run()
    {
        var config = Make("configManager", typeof(configManager)).GetComponent<configManager>();
        config.audioMixer = new AudioMixer();
        GameObject panel = Make("config", typeof(AudioSource), typeof(UI_config));
        var sliders = panel.GetComponent<UI_config>();
        sliders.volumeB = Child(panel, "BGM", typeof(Slider)).GetComponent<Slider>();
        sliders.volumeS = Child(panel, "SE", typeof(Slider)).GetComponent<Slider>();
        // On start the SE slider reads 1 and the mixer's BGM value is 0, so a full slider gives 0
        // in the mixer.
        Host.Step(0.1f);
        Assert.Equal(1f, sliders.volumeS.value);
        Assert.Equal(0f, config.audioMixer.values["BGM"]);

        // A slider value of 0.5 reaches the mixer as -40. OnDisableMusic mutes the panel's own
        // AudioSource.
        sliders.volumeS.value = 0.5f;
        sliders.SetVolumeSE();
        Assert.Equal(-40f, config.audioMixer.values["SE"]);
        sliders.OnDisableMusic();
        Assert.True(panel.GetComponent<AudioSource>().mute);

        // In the next simulated run, configManager puts the kept -40 into its mixer at start,
        // while UI_config_default writes the raw slider value 0.5 into its own mixer.
        Host.Reset();
        Restore();
        config = Make("configManager", typeof(configManager)).GetComponent<configManager>();
        config.audioMixer = new AudioMixer();
        var defaults = Make("config_default", typeof(UI_config_default)).GetComponent<UI_config_default>();
        defaults.audioMixer = new AudioMixer();
        Host.Step(0.1f);
        Assert.Equal(-40f, config.audioMixer.values["SE"]);
        Assert.Equal(0.5f, defaults.audioMixer.values["SE"]);
    }
}
