using UnityEngine;

/// <summary>Job 2: the character's message board and the texts phaseManager picks for it.</summary>
public class MessageBoardTests : GameTest
{
    [Fact]
    public void Select_text_follows_the_level_and_the_tutorial()
    {
        phaseManager.SetStringResource("UI_standard_select");
        Assert.Equal(Text("UI_charactor_text/UI_standard_first_select"), phaseManager.message);

        SaveDataManager.SetPlayScore("コロコロ", 1f);
        SaveDataManager.SetPlayLevel(22);
        phaseManager.SetStringResource("UI_standard_select");
        Assert.Equal(Text("UI_charactor_text/UI_standard_select_1"), phaseManager.message);

        SaveDataManager.SetPlayLevel(70);
        phaseManager.SetStringResource("UI_standard_select");
        Assert.Equal(Text("UI_charactor_text/UI_standard_select_11"), phaseManager.message);
    }
}
