using UnityEngine;

/// <summary>Job 22: a word sets up the stage, and its parts hang from the last character back.</summary>
public class StageSetupTests : GameTest
{
    [Fact]
    public void A_word_sets_the_stage_from_its_level_and_its_parts_from_the_last_character()
    {
        Make("StageManager", typeof(StageManager));
        Make("PlayManager", typeof(PlayManager));
        RegisterParts("トーナメント");
        StageManager.stage_name = "トーナメント";

        StageManager.SetStageParts();

        Assert.Equal(27, StageManager.stage_moji_level);
        Assert.Equal("normal", StageManager.stage_difficulty);
        Assert.Equal(12f, StageManager.target_height);
        Assert.Equal(80, StageManager.now_concrete);
        Assert.Equal(17f, StageManager.target_wall);
        Assert.Equal(25, StageManager.target_parts_bonus);
        Assert.Equal(new[] { "ト", "ン", "メ", "ナ", "ー", "ト" }, PlayManager.instance.stage_parts.ConvertAll(p => p.name));
        Assert.Same(PlayManager.instance.stage_parts[0], PlayManager.next_parts);
    }
}
