using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Removes the container once all its concrete children are gone.
/// </summary>
public class Concrete_parent : MonoBehaviour {

	int ObjCount;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		ObjCount = transform.childCount;
		if (ObjCount == 0) {
			Destroy (gameObject);
		}
	}
}
