/*
 * Plays this object's AudioSource on each hit with "Ground" or "Parts". After the first such hit,
 * Update also plays title_call once at pitch 1.1, and the source keeps that pitch afterwards.
 */
using UnityEngine;

public class logo_object : MonoBehaviour {

	AudioSource audioSource;

	public AudioClip title_call;

	int call_on;

	// Use this for initialization
	void Start () {
		audioSource = gameObject.GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (call_on == 1 && title_call != null) {
			audioSource.pitch = 1.1f;
			audioSource.PlayOneShot (title_call);
			call_on = call_on + 1;
		}

	}
	void OnCollisionEnter2D(Collision2D col){
		if (col.gameObject.tag == "Ground" || col.gameObject.tag == "Parts") {
			audioSource.Play ();
			call_on = call_on + 1;
		}
	}
}
