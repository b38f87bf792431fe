/*
 * Restarts the pop-up animation from its first frame in Awake. SetAnimationStart writes a part
 * number into the optional text, and SetAnimationStop deactivates the parent object, which hides
 * the whole pop-up.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Success_log_child : MonoBehaviour {

	public Text parts_number_text;

	public bool pre_bool;

	Animator animator;

	// Use this for initialization
	void Awake () {
		animator = gameObject.GetComponent<Animator> ();
		animator.Play ("animarion_success_log",0,0);
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void SetAnimationStart(){

		if (parts_number_text != null) {
			// With pre_bool set, the current part number is shown; otherwise the next one, e.g.
			// parts_number 4 shows "5".
			if (pre_bool) {
				parts_number_text.text = (PlayManager.parts_number).ToString ();
			} else {
				parts_number_text.text = (PlayManager.parts_number + 1).ToString ();
			}
		}
	}

	public void SetAnimationStop(){
		gameObject.transform.parent.gameObject.SetActive (false);
	}
}
