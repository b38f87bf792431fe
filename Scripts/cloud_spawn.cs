/*
 * Spawns a random cloud prefab at this x, at a random height up to 10 units above this point, on a
 * timer whose interval halves from part 10 on.
 */
using UnityEngine;

public class cloud_spawn : MonoBehaviour {

	public GameObject[] clouds;

	float time;
	float height = 10f;
	float timelimit = 5f;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void FixedUpdate () {

		// Inside FixedUpdate, Time.deltaTime equals the fixed timestep. With the 5-second limit, a
		// cloud appears about every 5 seconds, or every 2.5 seconds from part 10 on.
		time += Time.deltaTime;

		if (PlayManager.parts_number >= 10) {
			highspawn();
		} else {
			spawn();
		}
	}

	private void spawn() {

		if(time > timelimit){
			Instantiate (clouds[Random.Range (0, clouds.Length)], new Vector2 (transform.position.x, transform.position.y + Random.Range (0, height)), Quaternion.identity);
			time = 0;
		}
	}

	private void highspawn() {

		if(time > timelimit / 2f){
			Instantiate (clouds[Random.Range (0, clouds.Length)], new Vector2 (transform.position.x, transform.position.y + Random.Range (0, height)), Quaternion.identity);
			time = 0;
		}
	}

}
