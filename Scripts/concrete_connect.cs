/*
 * Makes a concrete piece latch onto what it hits and release it later. Hitting a "Parts" or
 * "Concrete" object enables its DistanceJoint2D and attaches it to that object's Rigidbody2D, and
 * hitting "Ground" destroys the piece. After the first wait phase, each physics step drops the
 * attachment when the body is PlayManager.craned_parts, or when the anchor has drifted far from a
 * body named "_b" or "_p".
 */
using UnityEngine;

public class concrete_connect : MonoBehaviour {
	
    //distancejointコンポーネント取得用の変数
    Component distancejoint_;

	DistanceJoint2D distancejoint;

	int parent_number;

	bool now_draw;

	float disconnect_float = 3f;

	// Use this for initialization
	void Start () {
		distancejoint_ = gameObject.GetComponent(typeof(DistanceJoint2D));
		distancejoint = gameObject.GetComponent<DistanceJoint2D>();
		parent_number = PlayManager.parts_number;

	}

	// Update is called once per frame
	void FixedUpdate () {

		switch (phaseManager.Phase) {

		case "wait":

			if (!now_draw) {
				now_draw = true;
			}

			break;

		default:

			break;

		}

		// now_draw stays true once set, so release checks start at the first wait phase. The null
		// test keeps both checks from reading a missing body.
		if (distancejoint_ && now_draw && distancejoint.connectedBody != null) {
			if (GetBoolConnectedParts () || GetBoolConnectedFloat ()) {
				distancejoint.connectedBody = null;
			}
		}
	}
		
	//何かに引っかかったら
	void OnCollisionEnter2D(Collision2D col)
	{
		//Distancejointコンポーネントがあれば
		if (distancejoint_) {
			if (col.gameObject.tag == "Parts" || col.gameObject.tag == "Concrete") {
				//DistanceJointコンポーネントを有効化
				distancejoint.enabled = true;
				//Rigidbody2Dコンポーネントの座標を引っかかった物に設定
				distancejoint.connectedBody = col.gameObject.GetComponent<Rigidbody2D> ();
			}
		}
		if (col.gameObject.tag == "Ground") {
			Destroy (gameObject);
		}
	}

	/// <summary>
	/// Called from concrete_move.destroyCall. It removes only this script, so latching and
	/// releasing stop while the joint component stays.
	/// </summary>
	public void DestroyObject() {
		Destroy (this);
	}

	bool GetBoolConnectedFloat(){
		// Any anchor coordinate beyond 3 units either way counts. For example, anchor (3.5, 0) on
		// "_b" releases, while (2, -2) does not.
		if (distancejoint.connectedAnchor.x > disconnect_float || distancejoint.connectedAnchor.y > disconnect_float || distancejoint.connectedAnchor.x < -disconnect_float || distancejoint.connectedAnchor.y < -disconnect_float) {
			if (distancejoint.connectedBody.name == "_b" || distancejoint.connectedBody.name == "_p") {
				return true;
			} else {
				return false;
			}
		} else {
			return false;
		}
	}
	bool GetBoolConnectedParts(){
		if (distancejoint.connectedBody.gameObject == PlayManager.craned_parts) {
			return true;
		} else {
			return false;
		}
	}
}
