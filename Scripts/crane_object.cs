/*
 * Sways the crane point around its resting position during the start and draw phases and snaps it
 * back during build. In the wait phase it takes its current position as the new centre. At
 * parts_number 10 it switches to double speed and double range.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class crane_object : MonoBehaviour {

    Vector2 default_vec;//クレーヌのPointの位置を入れる用

	Vector2 now_vec;

    // Use this for initialization

	float move_speed = 0.01f;
	float move_speed_high = 0.02f;
	float move_limit = 0.5f;
	float move_limit_high = 1f;

	void Start () {
        default_vec = gameObject.transform.position;
    }

    // Update is called once per frame
	void FixedUpdate () {
		
		switch (phaseManager.Phase) {

		case "wait":

				default_vec = transform.position;
				now_vec = transform.position;
				if ( PlayManager.parts_number == 10) {
					move_speed = move_speed_high;
					move_limit = move_limit_high;
				}
				break;

		case "start":

			CraneMoving ();

			break;

		case "draw":

			CraneMoving ();

			break;

		case "build":
			// Returns to the centre recorded in the last wait phase.
			transform.position = default_vec;
			break;

		default:

			break;
		
		}
	}

	void CraneMoving(){
		// Past the centre plus or minus move_limit, the position is clamped to the edge and the
		// direction flips. Each step then moves by move_speed times a random factor from 0 to 1.5,
		// e.g. 0.01 × 1.2 = 0.012 units.
		if (transform.position.x > default_vec.x + move_limit) {
			move_speed = -move_speed;
			transform.position = new Vector2 (default_vec.x + move_limit, transform.position.y);
		} else if(transform.position.x < default_vec.x - move_limit){
			move_speed = -move_speed;
			transform.position = new Vector2 (default_vec.x - move_limit, transform.position.y);
		}
		now_vec = transform.position;
		transform.position = new Vector2 (now_vec.x + move_speed * Random.Range(0f,1.5f), now_vec.y);
	}
}
