/*
 * Checks cages, cats, breakable shelves and ghosts, and StageManager's point functions. Each test
 * checks how concrete changes and which log pop-ups appear. The log pop-ups are named after their
 * prefab as "Log_image_...(Clone)". Collisions and animation callbacks are sent by hand with
 * SendMessage, then frames are stepped so Host runs updates and applies the destroys queued by
 * Object.Destroy. Destroyed objects are tested with ==, whose UnityEngine.Object overload treats
 * them as null.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>Bonuses, cages and ghosts, with their popups.</summary>
public class BonusTests : PlayScene
{
    [Fact]
    public void The_cat_reaching_a_cage_on_a_normal_part_becomes_a_piece_and_adds_its_bonus()
    {
        // The cat and cage are prefabs: the cage is registered where parts load it, and the cage
        // clones the cat.
        GameObject cat = Prefab("neko_in", typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(neko_in));
        GameObject cage = Prefab("kago", typeof(FixedJoint2D), typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(kago_spawner));
        cage.GetComponent<kago_spawner>().spawn_neko_in = new[] { cat };
        cage.GetComponent<kago_spawner>().spawn_kago_neko = new[] { Prefab("kago_neko", typeof(FixedJoint2D), typeof(Rigidbody2D)) };
        Host.Register("Prefabs/kago", cage);
        Play("トーナメント");
        // After the first drop and the move to the draw phase, a frame lets the new part take its
        // cage. The cage is then jointed to the part's body and the part turns magenta.
        Host.Step(frame);
        Drop();
        Until("draw");
        GameObject part = PlayManager.GetNowParts();
        Host.Step(frame);
        Transform kago = part.transform.Find("kago(Clone)");
        Assert.Same(part.GetComponent<Rigidbody2D>(), kago.GetComponent<FixedJoint2D>().connectedBody);
        Assert.Equal(Color.magenta, part.GetComponent<SpriteRenderer>().color);

        // The next drop makes the cage clone a cat aimed at itself.
        Drop();
        Host.Step(frame);
        GameObject spawned = kago.GetComponent<kago_spawner>().spawn_;
        Assert.Same(kago.gameObject, spawned.GetComponent<neko_in>().target);
        int concrete = StageManager.now_concrete;
        // The cat reaching the cage is sent as the cage's OnTriggerEnter2D with the cat's
        // collider.
        kago.gameObject.SendMessage("OnTriggerEnter2D", spawned.GetComponent<BoxCollider2D>());
        Host.Step(frame);

        // Assert.Null would check only the reference; == also counts a destroyed object as null.
        Assert.True(spawned == null);
        Assert.True(kago == null);
        Transform piece = part.transform.Find("kago_neko(Clone)");
        Assert.Same(part.GetComponent<Rigidbody2D>(), piece.GetComponent<FixedJoint2D>().connectedBody);
        // Catching the cat adds 10 concrete and swaps the cage for a caged-cat piece on the same
        // part.
        Assert.Equal(concrete + 10, StageManager.now_concrete);
        Assert.Equal("Log_image_neko_in(Clone)", log.Log_array[0].name);
    }

    [Fact]
    public void Cages_and_shelves_follow_the_difficulty_and_the_part_number()
    {
        RegisterPlayParts("ア");
        GameObject prefab = (GameObject)Resources.Load("Prefabs/parts/ア");
        // Clones the part prefab at a difficulty and part number, steps a frame for it to spawn
        // its extras, and returns "cages/shelves", for example "1/1" for expart part 3.
        string Spawn(string difficulty, int number)
        {
            StageManager.stage_difficulty = difficulty;
            PlayManager.parts_number = number;
            GameObject part = Object.Instantiate(prefab);
            Host.Step(frame);
            int cages = 0, shelves = 0;
            foreach (Transform t in part.transform)
            {
                if (t.name == "kago(Clone)") cages++;
                if (t.name == "kamidana(Clone)") shelves++;
            }
            return cages + "/" + shelves;
        }

        Assert.Equal("0/0", Spawn("easy", 0));
        Assert.Equal("1/0", Spawn("practice", 1));
        Assert.Equal("1/0", Spawn("normal", 1));
        Assert.Equal("2/0", Spawn("normal", 2));
        Assert.Equal("1/1", Spawn("expart", 3));
        Assert.Equal("2/0", Spawn("expart", 4));
        Assert.Equal("1/1", Spawn("super", 1));
    }

    [Fact]
    public void Cats_leave_after_4_s_a_jumping_cat_costs_points_and_broken_objects_leave_their_pieces()
    {
        log = LogSpawner();
        // Starting from 15, the leaving cat costs 10 within the first 0.1 s, giving 5.
        StageManager.now_concrete = 15;
        GameObject outCat = Make("neko_out", typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(neko_out));
        GameObject inCat = Make("neko_in", typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(neko_in));
        GameObject target = Make("target");
        target.transform.position = new Vector3(3, 0, 0);
        inCat.GetComponent<neko_in>().target = target;
        Host.Step(0.1f);
        Assert.Equal(5, StageManager.now_concrete);
        Assert.Equal("Log_image_neko_out(Clone)", log.Log_array[0].name);
        Assert.Equal(6f, outCat.GetComponent<Rigidbody2D>().velocity.y);
        Assert.Equal(new Vector2(0, 14), inCat.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(0.05f, inCat.transform.position.x, 4);
        // Both cats are gone after 4 s.
        Host.Run(4f);
        Assert.True(outCat == null);
        Assert.True(inCat == null);

        GameObject shelf = Make("kamidana", typeof(object_broken));
        var broken = shelf.GetComponent<object_broken>();
        broken.spawn = Prefab("broken");
        GameObject ground = Make("ground", typeof(BoxCollider2D));
        ground.tag = "Ground";
        // The ground touch is sent twice in one frame. After the frame the shelf is destroyed and
        // its recorded piece is a clone of spawn.
        shelf.SendMessage("OnTriggerEnter2D", ground.GetComponent<BoxCollider2D>());
        shelf.SendMessage("OnTriggerEnter2D", ground.GetComponent<BoxCollider2D>());
        GameObject smoke = Make("smoke", typeof(kami_smoke));
        // The smoke removes itself once told SetDestroy, by the next frame.
        smoke.SendMessage("SetDestroy");
        Host.Step(0.1f);
        Assert.True(shelf == null);
        Assert.True(smoke == null);
        Assert.Equal("broken(Clone)", GetField<GameObject>(broken, "spawn_").name);
    }

    [Fact]
    public void A_ghost_adds_points_when_it_opens_and_takes_them_when_it_closes()
    {
        log = LogSpawner();
        GameObject ghost = Make("kami_neko", typeof(Animator), typeof(AudioSource), typeof(CapsuleCollider2D), typeof(Rigidbody2D), typeof(kami_neko));
        Child(ghost, "neko_open");
        Child(ghost, "neko_close");
        Child(ghost, "manekineko_");
        var kami = ghost.GetComponent<kami_neko>();
        kami.openSE = new AudioClip();
        kami.closeSE = new AudioClip();
        StageManager.now_concrete = 50;
        Host.Step(0.1f);
        Assert.True(ghost.transform.Find("neko_open").gameObject.activeSelf);
        Assert.False(ghost.transform.Find("neko_close").gameObject.activeSelf);

        // Opening adds 15 (50 to 65) and closing takes the same 15 back, each with its sound and
        // log pop-up.
        ghost.SendMessage("OpenSE");
        Assert.Equal(65, StageManager.now_concrete);
        ghost.SendMessage("CloseSE");
        Assert.Equal(50, StageManager.now_concrete);

        Assert.Equal(new[] { kami.openSE, kami.closeSE }, ghost.GetComponent<AudioSource>().plays);
        Assert.Equal(new[] { "Log_image_kami_in(Clone)", "Log_image_kami_out(Clone)" }, log.Log_array.ConvertAll(p => p.name));
    }

    [Fact]
    public void Bonuses_are_capped_at_200_penalties_stop_at_zero_and_part_points_show_their_amount()
    {
        log = LogSpawner();
        Host.Step(frame);
        StageManager.target_parts_bonus = 35;
        StageManager.now_concrete = 190;
        // 190 plus the bonus is capped at 200. The part bonus of 35 then leaves 200 but still
        // shows "+35".
        StageManager.SetKamiPoint();
        Assert.Equal(200, StageManager.now_concrete);
        StageManager.SetPartsPoint();
        Assert.Equal(200, StageManager.now_concrete);
        Assert.Equal("+35", log.transform.Find("Log_image_parts_in(Clone)/Text").GetComponent<Text>().text);

        StageManager.now_concrete = 5;
        // From 5 the penalty stops at 0, and the pre-mistake penalty still shows "-35".
        StageManager.SetFixedPoint();
        Assert.Equal(0, StageManager.now_concrete);
        StageManager.SetPreMistakePoint();
        Assert.Equal("-35", log.transform.Find("Log_image_parts_out(Clone)/Text").GetComponent<Text>().text);
        Assert.Equal(0, StageManager.now_concrete);
        Assert.Equal(4, log.Log_array.Count);
        // Pop-ups stack 40 apart downward: index 3 sits at -40 × 4 = -160.
        Assert.Equal(-160f, log.Log_array[3].transform.localPosition.y);
        // After 3.1 s every pop-up has left the list, so the next one starts again at the first
        // place, -40.
        Host.Run(3.1f, frame);
        Assert.Empty(log.Log_array);
        StageManager.SetFixedPoint();
        Assert.Equal(-40f, log.Log_array[0].transform.localPosition.y);
    }
}
