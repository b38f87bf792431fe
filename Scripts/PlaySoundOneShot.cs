/*
 * Exposes SetSoundOneShot to play this object's AudioSource clip; a repeated call restarts it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlaySoundOneShot : MonoBehaviour {
    private AudioSource soundsource;

    //Start
    void Start () {
        soundsource = this.gameObject.GetComponent<AudioSource>();
    }

    //Call
    public void SetSoundOneShot(){
        soundsource.Play();
    }
}
