/*
 * Slides a cloud left by a fixed amount on each physics step and destroys it once no camera
 * renders it.
 */
using UnityEngine;

public class cloud_move : MonoBehaviour {

	Renderer _renderer;

	private Vector2 now_vec;

	private float move_speed = -0.03f;

	// Use this for initialization
	void Start () {
		now_vec = transform.position;
		_renderer = GetComponent<Renderer> ();
	}

	// Update is called once per frame
	void FixedUpdate () {

		// The step is not scaled by time: -0.03 units per physics step, doubled to -0.06 from part
		// 10 on.
		if (PlayManager.parts_number >= 10) {
			transform.position = new Vector2 (now_vec.x + move_speed * 2f, transform.position.y); 
		} else {
			transform.position = new Vector2 (now_vec.x + move_speed, transform.position.y); 
		}
		now_vec = transform.position;

		if(!_renderer.isVisible){
			Destroy(gameObject);
		}
	}
}
