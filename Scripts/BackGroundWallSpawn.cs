/*
 * Places one Wall instance as a child of this object at its position, then removes only this
 * script.
 */
using UnityEngine;

public class BackGroundWallSpawn : MonoBehaviour {
	public GameObject Wall;

	// Use this for initialization
	void Start () {
		GameObject wall = Instantiate(Wall,gameObject.transform.position,Quaternion.identity);
		wall.transform.SetParent(gameObject.transform);
		Destroy(this);
	}
}
