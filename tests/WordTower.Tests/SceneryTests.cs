/*
 * Checks the scenery spawners, the contact sounds, the logo call, the button sound, the popup
 * close and the mouse-following pointer, all run under the simulated host. Prefabs made through
 * Marked carry a Spawned component whose Awake records each instance. This lets the tests read
 * back every clone's name without holding references. The second test sends OnCollisionEnter2D by
 * hand with prepared collisions and reads each AudioSource's recorded plays.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>The scenery spawners and the sounds.</summary>
public class SceneryTests : GameTest
{
    /// <summary>Marks a prefab so the test sees each clone the scripts make of it.</summary>
    class Spawned : MonoBehaviour
    {
        /// <summary>
        /// The list is static, so it outlives a single test and keeps references to objects
        /// destroyed since. Names skips those entries, and tests clear the list before counting.
        /// </summary>
        public static readonly List<GameObject> all = new List<GameObject>();
        void Awake() { all.Add(gameObject); }
    }

    /// <summary>
    /// Appends Spawned to the requested components before making the prefab, so every clone a
    /// spawner instantiates registers itself in Spawned.all.
    /// </summary>
    static GameObject Marked(string name, params System.Type[] components)
    {
        var all = new List<System.Type>(components) { typeof(Spawned) };
        return Prefab(name, all.ToArray());
    }

    /// <summary>
    /// Destroyed objects compare equal to null under Unity's operator, so FindAll drops them. Clone
    /// names carry the "(Clone)" suffix that Instantiate adds.
    /// </summary>
    static List<string> Names() { return Spawned.all.FindAll(g => g != null).ConvertAll(g => g.name); }

    [Fact]
    public void Backgrounds_walls_clouds_and_title_cats_spawn_and_clouds_drift_away()
    {
        Spawned.all.Clear();
        // With stage_difficulty "expart", the background spawner takes the expert list, so only
        // bg_expert is instantiated.
        StageManager.stage_difficulty = "expart";
        var background = Make("bg", typeof(BackGroundSpawn)).GetComponent<BackGroundSpawn>();
        background.backgrounds_easy = new[] { Marked("bg_easy") };
        background.backgrounds_expert = new[] { Marked("bg_expert") };
        GameObject wallSpawner = Make("walls", typeof(BackGroundWallSpawn));
        wallSpawner.GetComponent<BackGroundWallSpawn>().Wall = Marked("wall");
        var clouds = Make("clouds", typeof(cloud_spawn)).GetComponent<cloud_spawn>();
        clouds.clouds = new[] { Marked("cloud", typeof(Renderer), typeof(cloud_move)) };
        var cats = Make("title_cats", typeof(UI_title_neko_spawn)).GetComponent<UI_title_neko_spawn>();
        cats.neko = new[] { Marked("title_neko") };
        Host.Step(0.1f);

        // After one step, the background spawner has destroyed its own object. The wall spawner
        // has removed only its component and left the wall clone parented under its object. At
        // this point no clouds or cats exist yet.
        Assert.True(background == null);
        Assert.Null(wallSpawner.GetComponent<BackGroundWallSpawn>());
        Assert.NotNull(wallSpawner.transform.Find("wall(Clone)"));
        Assert.Equal(new[] { "bg_expert(Clone)", "wall(Clone)" }, Names());

        // After 5.1 seconds a cloud exists. One 0.1-second step then moves it 0.03 to the left.
        // Marking its renderer invisible gets it destroyed on the next step.
        Host.Run(5.1f);
        GameObject cloud = Spawned.all.Find(g => g.name == "cloud(Clone)");
        float x = cloud.transform.position.x;
        Host.Step(0.1f);
        Assert.Equal(x - 0.03f, cloud.transform.position.x, 4);
        cloud.GetComponent<Renderer>().isVisible = false;
        Host.Step(0.1f);
        Assert.True(cloud == null);

        // With parts_number set to 10, twelve more seconds produce exactly four clouds and at
        // least one title cat.
        PlayManager.parts_number = 10;
        Spawned.all.Clear();
        Host.Run(12f);
        Assert.Equal(4, Names().FindAll(n => n == "cloud(Clone)").Count);
        Assert.Contains("title_neko(Clone)", Names());
    }

    [Fact]
    public void Sounds_play_on_their_contacts_and_the_pointer_follows_the_mouse()
    {
        PlayManager.parts_number = 2;
        GameObject part = Make("ア[2]", typeof(AudioSource), typeof(parts_sound));
        var sound = part.GetComponent<parts_sound>();
        sound.concre_clip = new AudioClip();
        sound.parts_clip = new AudioClip();
        GameObject concrete = Make("concrete"), other = Make("other");
        concrete.tag = "Concrete";
        other.tag = "Parts";
        GameObject logo = Make("logo", typeof(AudioSource), typeof(logo_object));
        logo.GetComponent<logo_object>().title_call = new AudioClip();
        GameObject button = Make("se", typeof(AudioSource), typeof(PlaySoundOneShot));
        GameObject popup = Make("popup", typeof(Animator), typeof(log_image_destroy));
        Make("Main Camera", typeof(Camera)).tag = "MainCamera";
        GameObject pointer = Make("pointer", typeof(MouseSynchronize));
        Input.mousePosition = new Vector3(540 + 192, 960, 0);
        Host.Step(0.02f);

        // The concrete hit plays concre_clip, but a parts hit straight after it plays nothing.
        // After 0.2 seconds the same parts hit plays parts_clip, so a contact right after a sound
        // is not played.
        part.SendMessage("OnCollisionEnter2D", new Collision2D(concrete));
        part.SendMessage("OnCollisionEnter2D", new Collision2D(other));
        Assert.Equal(new[] { sound.concre_clip }, part.GetComponent<AudioSource>().plays);
        Host.Run(0.2f, 0.02f);
        part.SendMessage("OnCollisionEnter2D", new Collision2D(other));
        Assert.Equal(new[] { sound.concre_clip, sound.parts_clip }, part.GetComponent<AudioSource>().plays);

        // Over the next two steps the logo records two plays: first one with no clip, then
        // title_call.
        logo.SendMessage("OnCollisionEnter2D", new Collision2D(other));
        Host.Step(0.02f);
        Host.Step(0.02f);
        Assert.Equal(new[] { null, logo.GetComponent<logo_object>().title_call }, logo.GetComponent<AudioSource>().plays);

        // The button plays exactly one sound. The pointer script hides the cursor and places the
        // pointer at (1.31, -0.4) for a mouse at (732, 960) under the test camera.
        button.GetComponent<PlaySoundOneShot>().SetSoundOneShot();
        Assert.Single(button.GetComponent<AudioSource>().plays);
        Assert.False(Cursor.visible);
        Assert.Equal(1.31f, pointer.transform.position.x, 4);
        Assert.Equal(-0.4f, pointer.transform.position.y, 4);

        // CloseStart only sets the animator's "Close" flag. The CloseDestory message, as the
        // animation would send it, destroys the popup by the next step.
        popup.GetComponent<log_image_destroy>().CloseStart();
        Assert.True(popup.GetComponent<Animator>().GetBool("Close"));
        popup.SendMessage("CloseDestory");
        Host.Step(0.02f);
        Assert.True(popup == null);
        // Cursor.visible is global state that MouseSynchronize turned off, so it is switched back
        // on for later tests.
        Cursor.visible = true;
    }
}
