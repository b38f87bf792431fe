/*
 * Drives the failure screen. The first tap shows the log message with a sound. Two seconds of
 * unscaled time later, a second sound plays, the retry and menu buttons appear, and the component
 * removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayFail : MonoBehaviour {
    //オブジェクト用
    private GameObject retry_object;
    private GameObject tomenu_object;
    private GameObject Log_object;
    public AudioClip sound;
    private AudioSource soundsource;

    private float time;
    private float timelimit = 2f;

    private bool once;

    //Start
    void Start () {
        AudioManager.SetMuteBGM();
        soundsource = this.gameObject.GetComponent<AudioSource>();

        retry_object = this.gameObject.transform.Find("UI_select_image/Flame_parent/button_image_retry").gameObject;
        tomenu_object = this.gameObject.transform.Find("UI_select_image/Flame_parent/button_image_tomenu").gameObject;
        Log_object = this.gameObject.transform.Find("UI_select_image/Flame_parent/Log_massage").gameObject;
    }
	
	// Update is called once per frame
	void Update () {
        if (!once && TouchManager.clicked) {
            Log_object.SetActive(true);
            soundsource.PlayOneShot(sound);
            once = true;
        }

        if (once) {
            // Unscaled time keeps the countdown running even while Time.timeScale is 0.
            time += Time.unscaledDeltaTime;
            if (time >  timelimit) {
                soundsource.PlayOneShot(sound);
                retry_object.SetActive(true);
                tomenu_object.SetActive(true);
                // Destroy(this) removes only this component, so Update stops while the shown
                // buttons stay.
                Destroy(this);
            }
        }
	}
}
