/*
 * Reports contacts like parts_object but for a child piece, checking the root object's name for
 * the part number. Reporting stops once a "wait" phase has been seen, and SetResetCount turns it
 * back on. When its FixedJoint2D is gone, the component removes itself.
 */
using UnityEngine;

public class parts_tenmaru : MonoBehaviour {

	Component fixedjoint_;
	GameObject parent_object;

	bool count;

	// Use this for initialization
	void Start () {

		fixedjoint_ = this.gameObject.GetComponent (typeof(FixedJoint2D));
		// Uses the topmost root, not the direct parent.
		parent_object = this.gameObject.transform.root.gameObject;

	}

	void FixedUpdate () {


		if (phaseManager.Phase == "wait" && !count) {
			count = true;

		}

		if (!fixedjoint_) {



			// Destroys only this component; the GameObject stays.
			Destroy (this);
		}

	}


	void OnCollisionStay2D (Collision2D col){

		if (CollisionJudgment (col) && PlayManager.mistake_name != "mistake") {
			PlayManager.SetToBuildSwitch (true);
		}

	}

	void OnCollisionExit2D (Collision2D col){
		if (CollisionJudgment (col) && PlayManager.mistake_name == null) {
			PlayManager.SetToBuildSwitch (false);
		}
	}

	bool CollisionJudgment (Collision2D col) {

		if (!count && PlayManager.parts_number != 0) {
			if (col.gameObject.tag == "Parts" && PlayManager.GetObjectPreNumberThere (col.gameObject.transform.name) && PlayManager.GetObjectNumberThere (parent_object.gameObject.transform.name)) {
				return true;
			} else if (col.gameObject.tag == "Concrete") {
				return true;
			} else {
				return false;
			}



		} else {
			return false;
		}

	}

	public void SetResetCount () {
		count = false;
	}

}
