/*
 * Plays a three-part stage and checks the game rules through the scene's own components. The
 * shared helpers are Play, Host.Step and Host.Run, Drop, Touch and Until. The tests cover how
 * parts hang on the crane's joint, how the phase moves from build to wait to draw, the concrete
 * balance, the camera, the crane's sway, the kill zone and the height probe. They also check the
 * rule that ends the game.
 */
using UnityEngine;

/// <summary>The turn loop from the first part to the game's end.</summary>
public class TurnLoopTests : PlayScene
{
    /// <summary>Plays "ツミキ" until its second part hangs on the crane.</summary>
    GameObject ToSecondPart()
    {
        // The first part needs no contact before the next part is hung, so one drop and a wait for
        // draw are enough here.
        Play("ツミキ");
        Host.Step(frame);
        Drop();
        Until("draw");
        return PlayManager.GetNowParts();
    }

    [Fact]
    public void A_three_part_stage_is_played_through_to_the_success_overlay()
    {
        // Parts come from the end of the word. For "ツミキ" that gives キ[0], then ミ[1], then ツ[2].
        Play("ツミキ");
        Host.Step(frame);
        GameObject first = PlayManager.GetNowParts();
        Assert.Equal("キ[0]", first.name);
        Assert.Same(first.GetComponent<Rigidbody2D>(), crane.GetComponent<DistanceJoint2D>().connectedBody);
        Assert.Single(crane.GetComponent<AudioSource>().plays);

        Drop();
        // Dropping hands the joint back to the crane's own body, so nothing hangs during build.
        Assert.Equal("build", phaseManager.Phase);
        Assert.Same(crane.GetComponent<Rigidbody2D>(), crane.GetComponent<DistanceJoint2D>().connectedBody);
        Until("wait");
        Until("draw");
        GameObject second = PlayManager.GetNowParts();
        Assert.Equal("ミ[1]", second.name);
        // The camera's y is expected at the first part's y plus 4, compared to 3 decimal places.
        Assert.Equal(first.transform.position.y + 4f, mainCamera.transform.position.y, 3);

        Drop();
        Touch(second, first);
        Until("draw");
        // After the second part lands on the first, the balance is expected to be 100 plus 35. The
        // pre-mistake test expects this 35 to be taken back when the landing is undone.
        Assert.Equal(100 + 35, StageManager.now_concrete);
        GameObject third = PlayManager.GetNowParts();
        Assert.Equal("ツ[2]", third.name);
        // A part is frozen in place once another part rests on it.
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, first.GetComponent<Rigidbody2D>().constraints);

        Drop();
        Touch(third, second);
        Until("draw");
        // The success overlay needs one more frame after draw before it shows.
        Host.Step(frame);
        Assert.True(PlayManager.GameClear);
        Assert.True(success.activeSelf);
        Assert.False(player.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("Success", StageManager.UI_name);
        // The fall point equals the three parts placed.
        Assert.Equal(3, SaveDataManager.GetFallPoint());
    }

    [Fact]
    public void A_drop_on_nothing_is_a_mistake_after_3_5_s_and_the_part_hangs_again()
    {
        GameObject second = ToSecondPart();

        Drop();
        // At 3.4 s the part has not yet counted as a mistake. Reaching wait just after this shows
        // the limit lies just past 3.4 s.
        Host.Run(3.4f, frame);
        Assert.Equal("build", phaseManager.Phase);
        Until("wait", 0.2f);
        Assert.Equal("mistake", PlayManager.mistake_name);
        // Concrete is left, so the fail overlay stays hidden and the same part is hung again.
        Assert.False(fail.activeSelf);
        Until("draw");
        Assert.Null(PlayManager.mistake_name);
        Assert.Same(second, PlayManager.GetNowParts());
        Assert.Same(second.GetComponent<Rigidbody2D>(), crane.GetComponent<DistanceJoint2D>().connectedBody);
    }

    [Fact]
    public void Without_concrete_a_mistake_ends_the_game_and_time_stands_still_under_the_overlay()
    {
        ToSecondPart();
        // The balance is emptied only after the second part hangs, so only the next mistake can
        // end the game.
        StageManager.now_concrete = 0;
        Drop();
        Host.Run(3.6f, frame);
        Assert.True(fail.activeSelf);
        Assert.Equal("Fail", StageManager.UI_name);

        // These 2.5 s change nothing, because the time scale is zero under the overlay and the
        // phase stays at wait.
        Host.Run(2.5f, frame);
        Assert.Equal("wait", phaseManager.Phase);
        Assert.Same(crane.GetComponent<Rigidbody2D>(), crane.GetComponent<DistanceJoint2D>().connectedBody);
    }

    /// <summary>
    /// Builds a collider tagged "Parts". Its constraints decide whether the kill zone treats it as
    /// placed (frozen) or loose.
    /// </summary>
    static BoxCollider2D Body(string name, RigidbodyConstraints2D constraints = RigidbodyConstraints2D.None)
    {
        GameObject part = Make(name, typeof(Rigidbody2D), typeof(BoxCollider2D));
        part.tag = "Parts";
        part.GetComponent<Rigidbody2D>().constraints = constraints;
        return part.GetComponent<BoxCollider2D>();
    }

    [Fact]
    public void The_kill_zone_marks_the_current_part_a_mistake_and_a_loose_earlier_part_a_pre_mistake()
    {
        GameObject zone = Make("kill_zone", typeof(kill_zone));
        phaseManager.setPhaseWait();
        // With parts_number 0, a falling first part is not a mistake.
        PlayManager.parts_number = 0;
        zone.SendMessage("OnTriggerEnter2D", Body("キ[0]"));
        Assert.Null(PlayManager.mistake_name);

        PlayManager.parts_number = 2;
        // A frozen earlier part is ignored. The current part gives "mistake", and a loose earlier
        // part upgrades this to "pre_mistake".
        zone.SendMessage("OnTriggerEnter2D", Body("ミ[1]", RigidbodyConstraints2D.FreezeAll));
        Assert.Null(PlayManager.mistake_name);
        zone.SendMessage("OnTriggerEnter2D", Body("ツ[2]"));
        Assert.Equal("mistake", PlayManager.mistake_name);
        zone.SendMessage("OnTriggerEnter2D", Body("ミ[1]"));
        Assert.Equal("pre_mistake", PlayManager.mistake_name);
        // A later hit by the current part does not downgrade "pre_mistake".
        zone.SendMessage("OnTriggerEnter2D", Body("ツ[2]"));
        Assert.Equal("pre_mistake", PlayManager.mistake_name);

        phaseManager.setPhaseDraw();
        GameObject stroke = Make("Concrete_parent[2]");
        BoxCollider2D bead = Body("concrete[2]");
        bead.tag = "Concrete";
        bead.transform.SetParent(stroke.transform);
        // In draw, a concrete bead under its "Concrete_parent" is destroyed. Unity's overloaded ==
        // reports a destroyed object as null one frame later.
        zone.SendMessage("OnTriggerEnter2D", bead);
        Host.Step(frame);
        Assert.True(bead == null);
    }

    [Fact]
    public void The_height_probe_lifts_on_build_and_writes_the_height_where_it_meets_a_placed_part()
    {
        Play("ツミキ");
        GameObject probe = Make("height_checker", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(height_checker));
        probe.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
        Host.Step(frame);
        GameObject hanging = PlayManager.GetNowParts();
        Drop();
        Host.Step(frame);
        // On build the probe is set 3 above the crane and given normal gravity, so it falls toward
        // the tower.
        Assert.Equal(crane.transform.position.y + 3, probe.transform.position.y, 3);
        Assert.Equal(1f, probe.GetComponent<Rigidbody2D>().gravityScale);

        float before = StageManager.now_height;
        // A contact with the part on the crane is ignored.
        PlayManager.craned_parts = hanging;
        probe.SendMessage("OnTriggerEnter2D", hanging.GetComponent<BoxCollider2D>());
        Host.Step(frame);
        Assert.Equal(before, StageManager.now_height);
        PlayManager.craned_parts = null;
        probe.transform.position = new Vector3(0, 12, 0);
        probe.SendMessage("OnTriggerEnter2D", hanging.GetComponent<BoxCollider2D>());
        Host.Step(frame);
        // Meeting a placed part with the probe at y 12 writes a height of 16 and reverses the
        // probe's gravity.
        Assert.Equal(16f, StageManager.now_height);
        Assert.Equal(-1f, probe.GetComponent<Rigidbody2D>().gravityScale);
    }

    [Fact]
    public void The_crane_sways_within_its_limit_and_snaps_back_for_the_drop()
    {
        Play("ツミキ");
        float centre = crane.transform.position.x;
        for (int i = 0; i < 200; i++)
        {
            Host.Step(frame);
            // For 200 frames the crane sways no more than 0.52 from its start, and it does move. A
            // drop snaps it back exactly one frame later.
            Assert.InRange(crane.transform.position.x, centre - 0.52f, centre + 0.52f);
        }
        Assert.NotEqual(centre, crane.transform.position.x);
        Drop();
        Host.Step(frame);
        Assert.Equal(centre, crane.transform.position.x);
    }

    [Fact]
    public void A_pre_mistake_discards_the_hanging_part_and_hangs_the_earlier_one_again()
    {
        GameObject second = ToSecondPart();
        Drop();
        // The second part lands on the earlier part, which makes the third part the last one.
        Touch(second, PlayManager.GetPreParts());
        Until("draw");
        GameObject third = PlayManager.GetNowParts();
        Assert.True(PlayManager.GetBoolLastOne());
        Assert.False(PlayManager.GetBoolLastTwo());
        int concrete = StageManager.now_concrete;

        Drop();
        // A forced "pre_mistake" removes the hanging third part and steps back to part 1. The
        // second part is hung again with only its rotation frozen, and the 35 concrete is
        // refunded.
        PlayManager.mistake_name = "pre_mistake";
        Until("wait", 4f);
        Until("draw");
        Host.Step(frame);
        Assert.True(third == null);
        Assert.Equal(1, PlayManager.parts_number);
        Assert.Same(second, PlayManager.GetNowParts());
        Assert.Same(second.GetComponent<Rigidbody2D>(), crane.GetComponent<DistanceJoint2D>().connectedBody);
        Assert.Equal(RigidbodyConstraints2D.FreezeRotation, second.GetComponent<Rigidbody2D>().constraints);
        Assert.Equal(concrete - 35, StageManager.now_concrete);
        Assert.True(PlayManager.GetBoolLastTwo());
    }

    [Fact]
    public void The_game_is_over_only_with_no_concrete_and_a_pending_mistake()
    {
        // Both conditions are needed for game over: no concrete and a pending mistake. A balance
        // of 1 is enough to keep playing.
        StageManager.now_concrete = 0;
        Assert.False(PlayManager.GetBoolGameOver());
        PlayManager.mistake_name = "pre_mistake";
        Assert.True(PlayManager.GetBoolGameOver());
        StageManager.now_concrete = 1;
        Assert.False(PlayManager.GetBoolGameOver());
    }
}
