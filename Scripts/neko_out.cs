/*
 * On Start it calls StageManager.SetNekoMistakePoint and launches upward at speed. It moves
 * sideways at speed/2 plus 0–2 to a random side, and removes itself after 4 s.
 */
using UnityEngine;

public class neko_out : MonoBehaviour {

	private float time;

	public float speed = 6.0f;
	private float destroy_time = 4.0f;

	// Use this for initialization
	void Start () {
		StageManager.SetNekoMistakePoint ();

		int side = Random.Range (0, 2);

		// The int overload gives 0, 1 or 2; with speed 6 the sideways speed is 3 to 5.
		float rand = Random.Range (0, 3);

		if(side == 1){
			GetComponent<Rigidbody2D>().velocity = new Vector2 (-speed / 2 -  rand, speed);
		}else {
			GetComponent<Rigidbody2D>().velocity = new Vector2 (speed / 2 + rand, speed);

			GetComponent<SpriteRenderer>().flipX = true;
		}
	}

	void FixedUpdate () {
		time += Time.deltaTime;

		if(time > destroy_time) {
			Destroy (this.gameObject);
		}

	}

}
