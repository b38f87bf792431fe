/*
 * Launches upward at speed 14 on Start and destroys itself after 4 s. With a target, it rises
 * straight and each physics step slides 0.05 units toward the target's x while more than 0.3 away.
 * Without one, it drifts 2 units/s to a random side and flips the sprite when going right.
 */
using UnityEngine;

public class neko_in : MonoBehaviour {

	private Rigidbody2D rigidbody2D;
	private SpriteRenderer sprite;

	public GameObject target;

	private float time;

	private float speed = 14.0f;
	private float speedX = 0.05f;
	private float destroy_time = 4.0f;

	// Use this for initialization
	void Start () {
		rigidbody2D = GetComponent<Rigidbody2D>();
		sprite = GetComponent<SpriteRenderer>();
		if (target != null) {
			rigidbody2D.velocity = new Vector2 (0, speed);
		} else if (Random.Range (0, 2) == 0) {
			rigidbody2D.velocity = new Vector2 (2, speed);

			sprite.flipX = true;
		} else {
			rigidbody2D.velocity = new Vector2 (-2, speed);

			sprite.flipX = false;
		}

	}

	void FixedUpdate () {


		SetTime ();

		if (target != null) {
			SetMove ();
		} else {

		}
	}

	void SetMove () {
		// The 0.3 dead zone stops it from jittering around the target's x. The two conditions
		// cannot both hold in one call.
		if (target.transform.position.x - this.transform.position.x > 0.3f) {
			SetRightMove ();
		}if (target.transform.position.x - this.transform.position.x < -0.3f) {
			SetLeftMove ();
		}
	}

	void SetRightMove () {
		// Moves the transform directly, while the rigidbody's upward velocity keeps acting.
		this.transform.position = new Vector2 (this.transform.position.x + speedX, this.transform.position.y);
	}

	void SetLeftMove () {
		this.transform.position = new Vector2 (this.transform.position.x - speedX, this.transform.position.y);
	}

	void SetTime () {
		time += Time.deltaTime;

		if (time > destroy_time) {
			Destroy (this.gameObject);
		}
	}
}
