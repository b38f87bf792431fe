/*
 * On each physics step, moves the two child zones to mirrored x positions at minus and plus
 * StageManager.target_wall, keeping their y level with the camera.
 */
using UnityEngine;

public class Kill_zone_side_change : MonoBehaviour {

	GameObject Left;
	GameObject Right;

	// Use this for initialization
	void Start () {

		// Find returns null when the child name is absent, and the .gameObject access would then
		// throw.
		Left = gameObject.transform.Find ("NG_area_left").gameObject;
		Right = gameObject.transform.Find ("NG_area_right").gameObject;

	}
	
	// Update is called once per frame
	void FixedUpdate () {
		SetKillZonePosion (Left,-1);
		SetKillZonePosion (Right, 1);
	}

	private void SetKillZonePosion(GameObject zone,int side){
		zone.transform.position = new Vector2 (StageManager.target_wall * side,StageManager.camera_object.transform.position.y);
	}
}
