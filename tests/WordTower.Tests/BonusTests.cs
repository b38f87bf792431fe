using UnityEngine;
using UnityEngine.UI;

/// <summary>Job 25: bonuses, cages and ghosts, with their popups.</summary>
public class BonusTests : PlayScene
{
    [Fact]
    public void A_ghost_adds_points_when_it_opens_and_takes_them_when_it_closes()
    {
        UI_log_spawn log = LogSpawner();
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

        ghost.SendMessage("OpenSE");
        Assert.Equal(65, StageManager.now_concrete);
        ghost.SendMessage("CloseSE");
        Assert.Equal(50, StageManager.now_concrete);

        Assert.Equal(new[] { kami.openSE, kami.closeSE }, ghost.GetComponent<AudioSource>().plays);
        Assert.Equal(new[] { "Log_image_kami_in(Clone)", "Log_image_kami_out(Clone)" }, log.Log_array.ConvertAll(p => p.name));
    }
}
