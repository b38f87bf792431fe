/*
 * When it touches a trigger tagged Concrete or Ground, it spawns spawn (and spawn2 if set) at its
 * position and destroys itself.
 */
using UnityEngine;

public class object_broken : MonoBehaviour {

	public GameObject spawn;
	public GameObject spawn2;

	GameObject spawn_;



	// Use this for initialization
	void Start () {

	}

	void OnTriggerEnter2D (Collider2D col) {

		if(col.tag == "Concrete" || col.tag == "Ground") {
			// spawn_ keeps spawning to once if more triggers fire before the Destroy takes effect.
			if (spawn_ == null) {
				spawn_ = Instantiate (spawn, this.gameObject.transform.position, Quaternion.identity);


				if (spawn2 != null) {

					Instantiate (spawn2, this.gameObject.transform.position, Quaternion.identity);
				}
			}
			Destroy (this.gameObject);

		}
	}
}
