using UnityEngine;

/// <summary>Job 23: the turn loop from the first part to the game's end.</summary>
public class TurnLoopTests : PlayScene
{
    [Fact]
    public void A_three_part_stage_is_played_through_to_the_success_overlay()
    {
        Play("ツミキ");
        Host.Step(frame);
        GameObject first = PlayManager.GetNowParts();
        Assert.Equal("キ[0]", first.name);
        Assert.Same(first.GetComponent<Rigidbody2D>(), crane.GetComponent<DistanceJoint2D>().connectedBody);
        Assert.Single(crane.GetComponent<AudioSource>().plays);

        Drop();
        Assert.Equal("build", phaseManager.Phase);
        Assert.Same(crane.GetComponent<Rigidbody2D>(), crane.GetComponent<DistanceJoint2D>().connectedBody);
        Until("wait");
        Until("draw");
        GameObject second = PlayManager.GetNowParts();
        Assert.Equal("ミ[1]", second.name);
        Assert.Equal(first.transform.position.y + 4f, mainCamera.transform.position.y, 3);

        Drop();
        Touch(second, first);
        Until("draw");
        Assert.Equal(100 + 35, StageManager.now_concrete);
        GameObject third = PlayManager.GetNowParts();
        Assert.Equal("ツ[2]", third.name);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, first.GetComponent<Rigidbody2D>().constraints);

        Drop();
        Touch(third, second);
        Until("draw");
        Host.Step(frame);
        Assert.True(PlayManager.GameClear);
        Assert.True(success.activeSelf);
        Assert.False(player.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("Success", StageManager.UI_name);
        Assert.Equal(3, SaveDataManager.GetFallPoint());
    }

    [Fact]
    public void A_drop_on_nothing_is_a_mistake_after_3_5_s_and_without_concrete_the_game_is_over()
    {
        Play("ツミキ");
        Host.Step(frame);
        Drop();
        Until("draw");
        GameObject second = PlayManager.GetNowParts();

        Drop();
        Host.Run(3.4f, frame);
        Assert.Equal("build", phaseManager.Phase);
        Until("wait", 0.2f);
        Assert.Equal("mistake", PlayManager.mistake_name);
        Assert.False(fail.activeSelf);
        Until("draw");
        Assert.Null(PlayManager.mistake_name);
        Assert.Same(second, PlayManager.GetNowParts());
        Assert.Same(second.GetComponent<Rigidbody2D>(), crane.GetComponent<DistanceJoint2D>().connectedBody);

        StageManager.now_concrete = 0;
        Drop();
        Host.Run(3.6f, frame);
        Assert.True(fail.activeSelf);
        Assert.Equal("Fail", StageManager.UI_name);
    }
}
