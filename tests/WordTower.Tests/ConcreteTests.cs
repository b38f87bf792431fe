/*
 * Drives the tap area through simulated input and engine steps to check concrete drawing. Scene
 * builds the managers, camera, touch manager, tap area and the bead and parent prefabs, then
 * enters the draw phase with 100 concrete. Hold and Release each feed pointer state for a frame,
 * Stroke reads the tap area's private stroke parent, and Beads lists that parent's children in
 * order. The tests cover a closed ring, the 50-bead cap, an empty budget, and a bead's strain
 * colours, breaking, freezing and removal by the ground.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>Drawing concrete on the tap area while a part hangs.</summary>
public class ConcreteTests : GameTest
{
    /// <summary>
    /// Yellow, red and blue. The bead's concrete_move takes warning and red as its strain colours
    /// and free as its unstrained colour, and the strain test compares the sprite colour against
    /// these same values.
    /// </summary>
    static readonly Color warning = new Color(1, 1, 0), red = new Color(1, 0, 0), free = new Color(0, 0, 1);
    GameObject area;

    /// <summary>The camera, the pointer's TouchManager and the tap area with its bead and stroke prefabs, in the draw phase.</summary>
    void Scene()
    {
        MakeManagers();
        Make("Main Camera", typeof(Camera)).tag = "MainCamera";
        Make("TouchManager", typeof(TouchManager));
        // The 20 by 20 collider spans every point the tests hold. Its AudioSource's plays list is
        // what the ring test counts.
        area = Make("TapArea", typeof(BoxCollider2D), typeof(AudioSource), typeof(tap_area));
        area.GetComponent<BoxCollider2D>().size = new Vector2(20, 20);
        GameObject bead = Prefab("concrete", typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(FixedJoint2D), typeof(DistanceJoint2D), typeof(SpriteRenderer), typeof(Animator), typeof(concrete_move), typeof(concrete_connect));
        bead.tag = "Concrete";
        bead.GetComponent<CircleCollider2D>().radius = 0.4f;
        // Both joints start off. The ring test expects drawing to switch on the FixedJoint2D, and
        // the strain test expects a part collision to switch on the DistanceJoint2D.
        bead.GetComponent<FixedJoint2D>().enabled = false;
        bead.GetComponent<DistanceJoint2D>().enabled = false;
        bead.GetComponent<concrete_move>().color_vari = new[] { warning, red };
        bead.GetComponent<concrete_move>().color_free = free;
        area.GetComponent<tap_area>().concrete = bead;
        area.GetComponent<tap_area>().concrete_parent = Prefab("Concrete_parent", typeof(Concrete_parent));
        // The budget the tests count down: nine beads leave 91, and a capped stroke of 50 leaves
        // 50.
        StageManager.now_concrete = 100;
        phaseManager.setPhaseDraw();
    }

    /// <summary>The pointer held at a world point, one frame.</summary>
    static void Hold(float x, float y)
    {
        // World offsets become pixels from the screen centre at 192 per unit, so Hold(1, 0) lands
        // 192 pixels right of centre.
        Input.mousePosition = new Vector3(Camera.screenWidth / 2 + x * 192, Camera.screenHeight / 2 + y * 192, 0);
        Input.buttonHeld = true;
        Host.Step(0.02f);
    }

    /// <summary>
    /// The release flag is raised for one frame, then cleared before a further frame is stepped.
    /// </summary>
    static void Release()
    {
        Input.buttonHeld = false;
        Input.buttonReleased = true;
        Host.Step(0.02f);
        Input.buttonReleased = false;
        Host.Step(0.02f);
    }

    /// <summary>The parent of the stroke being drawn.</summary>
    GameObject Stroke() { return GetField<GameObject>(area.GetComponent<tap_area>(), "first_concrete_parent"); }

    /// <summary>
    /// Returns the direct children in transform order, which the ring test reads as laying order.
    /// </summary>
    static List<GameObject> Beads(GameObject parent)
    {
        var beads = new List<GameObject>();
        foreach (Transform t in parent.transform) beads.Add(t.gameObject);
        return beads;
    }

    [Fact]
    public void A_held_stroke_lays_joined_beads_under_one_parent_spends_concrete_and_closes_a_ring()
    {
        Scene();
        // i from 0 to 8 steps a quarter of pi round the unit circle, so i = 8 returns to (1, 0)
        // where i = 0 began. The extra hold at (0.9, 0.1) lies near that start.
        for (int i = 0; i <= 8; i++)
        {
            float a = i * System.MathF.PI / 4;
            Hold(System.MathF.Cos(a), System.MathF.Sin(a));
        }
        Hold(0.9f, 0.1f);
        // Stroke is read before Release is called.
        GameObject parent = Stroke();
        Release();

        List<GameObject> beads = Beads(parent);
        Assert.Equal("Concrete_parent[0]", parent.name);
        Assert.Equal(9, beads.Count);
        Assert.All(beads, b => Assert.Equal("concrete[0]", b.name));
        // Each bead from the second on is fixed to the one before it. The check after the loop
        // fixes bead 0 to bead 8, which closes the ring.
        for (int i = 1; i < beads.Count; i++)
        {
            Assert.True(beads[i].GetComponent<FixedJoint2D>().enabled);
            Assert.Same(beads[i - 1].GetComponent<Rigidbody2D>(), beads[i].GetComponent<FixedJoint2D>().connectedBody);
        }
        Assert.Same(beads[8].GetComponent<Rigidbody2D>(), beads[0].GetComponent<FixedJoint2D>().connectedBody);
        // One unit of concrete, one saved concrete point and one sound per bead.
        Assert.Equal(91, StageManager.now_concrete);
        Assert.Equal(9, SaveDataManager.GetConcrePoint());
        Assert.Equal(9, area.GetComponent<AudioSource>().plays.Count);
    }

    [Fact]
    public void A_stroke_stops_at_50_beads_and_nothing_is_drawn_without_concrete()
    {
        Scene();
        // i % 20 * 0.5 walks x from -5 to 4.5, and integer division i / 20 gives rows y = 0, 1 and
        // 2. All 60 points are therefore distinct, yet only 50 beads are laid.
        for (int i = 0; i < 60; i++) Hold(-5 + i % 20 * 0.5f, i / 20);
        Assert.Equal(50, Beads(Stroke()).Count);
        Release();
        Assert.Equal(50, StageManager.now_concrete);

        // With no concrete left, two fresh holds start no stroke, so the stroke parent field stays
        // null.
        StageManager.now_concrete = 0;
        Hold(0, 2);
        Hold(0, 3);
        Assert.Null(GetField<GameObject>(area.GetComponent<tap_area>(), "first_concrete_parent"));
    }

    [Fact]
    public void Strain_tints_and_breaks_a_bead_later_parts_freeze_it_and_the_ground_removes_it()
    {
        Scene();
        // Lays three beads in a vertical line at y = 0, 1 and 2.
        Hold(0, 0);
        Hold(0, 1);
        Hold(0, 2);
        GameObject parent = Stroke();
        Release();
        List<GameObject> beads = Beads(parent);
        GameObject part = Make("part", typeof(Rigidbody2D));
        part.tag = "Parts";
        // A collision from an object tagged Parts ties bead 0 to that part through its
        // DistanceJoint2D.
        beads[0].SendMessage("OnCollisionEnter2D", new Collision2D(part));
        var joint = beads[0].GetComponent<DistanceJoint2D>();
        Assert.True(joint.enabled);
        Assert.Same(part.GetComponent<Rigidbody2D>(), joint.connectedBody);

        // Against a break force of 100, a zero reaction force keeps the free colour. A force of 60
        // gives warning. A force of 96 gives red, disables the joint and removes concrete_connect.
        joint.breakForce = 100;
        Host.Step(0.02f);
        Assert.Equal(free, beads[0].GetComponent<SpriteRenderer>().color);
        joint.reactionForce = new Vector2(60, 0);
        Host.Step(0.02f);
        Assert.Equal(warning, beads[0].GetComponent<SpriteRenderer>().color);
        joint.reactionForce = new Vector2(0, 96);
        Host.Step(0.02f);
        Assert.Equal(red, beads[0].GetComponent<SpriteRenderer>().color);
        Assert.False(joint.enabled);
        Assert.Null(beads[0].GetComponent<concrete_connect>());

        // With parts_number set to 3, one step freezes bead 1's position and rotation and disables
        // its concrete_move.
        PlayManager.parts_number = 3;
        Host.Step(0.02f);
        Assert.Equal(RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePosition, beads[1].GetComponent<Rigidbody2D>().constraints);
        Assert.False(beads[1].GetComponent<concrete_move>().enabled);

        GameObject ground = Make("ground");
        ground.tag = "Ground";
        // After a ground collision and a step, beads 2 and 1 are gone but the broken bead 0
        // remains. The == null checks use Unity's overloaded equality, which reports destroyed
        // objects as null.
        foreach (GameObject bead in beads) bead.SendMessage("OnCollisionEnter2D", new Collision2D(ground));
        Host.Step(0.02f);
        Assert.True(beads[2] == null);
        Assert.True(beads[1] == null);
        Assert.False(beads[0] == null);
        // Bead 0 is destroyed by hand, and after two more steps the parent is expected to be gone
        // too.
        Destroy(beads[0]);
        Host.Step(0.02f);
        Host.Step(0.02f);
        Assert.True(parent == null);
    }

    static void Destroy(GameObject go) { Object.Destroy(go); }
}
