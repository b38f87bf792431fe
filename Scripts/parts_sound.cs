/*
 * Plays collision sounds only when this object or its root is the current part. Concrete plays
 * concre_clip at pitch 1.25, and Parts or Ground play parts_clip at 0.85. Any collision then mutes
 * it for 0.15 s, timed in FixedUpdate.
 */
using UnityEngine;
using System.Collections.Generic;

public class parts_sound : MonoBehaviour {

	AudioSource audioSource;
	public AudioClip parts_clip;
	public AudioClip concre_clip;


	bool sound_off;
	float soundSW = 0.15f;
	float time;
	public List<GameObject> concrete_array = new List<GameObject> ();


	// Use this for initialization
	void Start () {
		audioSource = this.gameObject.GetComponent<AudioSource> ();


	}

	void FixedUpdate () {
		if (sound_off) {
			time += Time.deltaTime;
		
			if (time > soundSW) {
				time = 0;

				sound_off = false;
			}
		}

	}

	void OnCollisionEnter2D (Collision2D col) {

		if (!sound_off) {
			if (col.gameObject.tag == "Concrete") {

				if (PlayManager.GetObjectNumberThere (this.gameObject.transform.name) || PlayManager.GetObjectNumberThere(this.gameObject.transform.root.gameObject.transform.name)) {
					audioSource.pitch = 1.25f;
					audioSource.PlayOneShot (concre_clip);
				}
			}

			if (col.gameObject.tag == "Parts") {

				if (PlayManager.GetObjectNumberThere (this.gameObject.transform.name) || PlayManager.GetObjectNumberThere(this.gameObject.transform.root.gameObject.transform.name)) {
					audioSource.pitch = 0.85f;

					audioSource.PlayOneShot (parts_clip);
				}
			}

			if (col.gameObject.tag == "Ground") {
	
				if (PlayManager.GetObjectNumberThere (this.gameObject.transform.name) || PlayManager.GetObjectNumberThere(this.gameObject.transform.root.gameObject.transform.name)) {
					audioSource.pitch = 0.85f;

					audioSource.PlayOneShot (parts_clip);
				}
			}
			// This is set outside the tag checks, so collisions that play nothing still start the
			// mute window.
			sound_off = true;
		}
	}


}
