/*
 * Counts rounds a placed part has lasted and freezes its Rigidbody2D at a count of 2. A "build"
 * phase arms counting_switch, and the next "wait" step adds one, so each build-to-wait cycle adds
 * one. Contacts are reported to PlayManager.SetToBuildSwitch only while count is 0.
 */
using UnityEngine;

public class parts_object : MonoBehaviour {

	bool counting_switch;
	public int count;
	private int count_rimit = 2;

	Rigidbody2D rigidbody2D_;

	// Use this for initialization
	void Start () {

		rigidbody2D_ = this.gameObject.GetComponent<Rigidbody2D> ();

	}

	void FixedUpdate () {

		switch (phaseManager.Phase) {

		case "wait":
			SetPartsfixed ();

			SetCountUp ();
			break;

		case "start":

			// Holds count at 1 on every "start" step, one short of freezing.
			count = count_rimit - 1;
			break;


		case "draw":
			break;



		case "build":
			counting_switch = true;

			break;

		default:
			break;
		}
	}

	/// <summary>
	/// Adds one and freezes at once if the limit is reached.
	/// </summary>
	public void SetPartsCountPlus () {
		count++;

		SetPartsfixed ();


	}

	void SetPartsfixed () {
		if (count >= count_rimit) {
			rigidbody2D_.constraints = RigidbodyConstraints2D.FreezeAll;
		}
	}

	void SetCountUp () {
		if (counting_switch) {
			count++;
			counting_switch = false;
		}
	}

	public void SetResetCount () {
		count = 0;
	}

	void OnCollisionStay2D (Collision2D col){

		// Staying in contact sets to_build unless the round is a "mistake". Leaving contact clears
		// it only when no mistake name is set.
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

		// Only the current part reports contact, and only while count is 0 and it is not the first
		// part. Part-on-part contact counts only against the previous part.
		if (count == 0 && PlayManager.parts_number != 0) {
			if (col.gameObject.tag == "Parts" && PlayManager.GetObjectPreNumberThere (col.gameObject.transform.name) && PlayManager.GetObjectNumberThere (this.gameObject.transform.name)) {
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
}
