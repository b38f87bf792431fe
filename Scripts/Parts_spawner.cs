/*
 * Builds one stacking part when it starts. It tints its sprite and spawns a wall prefab chosen by
 * the current difficulty. It may also set up a child named "_d" or "_p" with a smaller wall of its
 * own. It then shuffles slot indices and attaches "kago" or "kamidana" prefabs to the first one or
 * two shuffled slots, chosen by the difficulty string and whether parts_number is even. Every
 * attached object is parented and held by a FixedJoint2D to this body or to the child.
 * SetChildTenmaru must run before the shuffle because it can widen the index range.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Parts_spawner : MonoBehaviour {

	public GameObject[] wall;
	public GameObject[] wall_xs;

	public Color[] moji_color;
	public Vector2[] kago_point;


	Component tenmaru_fixedjoint_;
	GameObject  tenmaru;

	int max_num;
	int count;



	public AudioClip break_clip;
	AudioSource audioSource;



	GameObject kago_;
	Vector3 spawn_point;
	List<int> randomList = new List<int>();
	GameObject kami_;

	// Use this for initialization
	void Start () {

		audioSource = this.gameObject.GetComponent<AudioSource> ();

		// max_num is how many slot indices can be drawn. SetChildTenmaru raises it by one, and the
		// extra index (kago_point.Length) stands for the child's position.
		max_num = kago_point.Length;
	
		SetChildTenmaru ();


		this.gameObject.GetComponent<SpriteRenderer> ().color = moji_color [StageManager.GetDifficultyNow ()];


		GameObject wall_ = Instantiate (wall [StageManager.GetDifficultyNow ()], this.gameObject.transform.position, Quaternion.identity);

		SetObject (wall_);

		// Rejection sampling fills randomList with distinct indices in 0..max_num-1 and stops
		// after kago_point.Length of them. With a child present one index goes unused: for
		// example, 3 points plus a child picks 3 of {0,1,2,3}.
		while (true) {
			int rand = Random.Range (0, max_num);

			if (randomList.Contains (rand))
				continue;

			count++;

			randomList.Add (rand);

			if (count >= kago_point.Length)
				break;
		}


		// When parts_number is 0, only the wall is spawned.
		if (PlayManager.parts_number != 0) {

			if (StageManager.stage_difficulty == "easy" || StageManager.stage_difficulty == "practice") {
				SetKagoneko (0);
			}

			if (StageManager.stage_difficulty == "normal") {


				SetKagoneko (0);



				// For "normal", each even parts_number also gets a second kago in the second
				// shuffled slot.
				int parity = PlayManager.parts_number % 2;



				if (parity == 0) {
					SetKagoneko (1);
				} 
			}


			// The string is matched exactly as written. Even numbers get a second kago and odd
			// numbers get a kamidana instead.
			if (StageManager.stage_difficulty == "expart") {

				SetKagoneko (0);

				int parity = PlayManager.parts_number % 2;

				if (parity == 0) {
					SetKagoneko (1);
				}else {
					SetKamidana (1);
				}

			}

			if (StageManager.stage_difficulty == "super") {
				
				SetKagoneko (0);

				SetKamidana (1);
			}


			if (StageManager.stage_difficulty == "special") {
				
				// The int overload excludes 4, so ran is 0–3. A value of 1 gives two kago, 2 gives
				// two kamidana, and 0 or 3 gives one of each.
				int ran = Random.Range (0, 4);

				if (ran == 1) {
					SetKagoneko (0);
					SetKagoneko (1);
				} else if (ran == 2) {
					SetKamidana (0);
					SetKamidana (1);
				} else {
					SetKagoneko (0);
					SetKamidana (1);
				}
			}


		}
	}

	void FixedUpdate () {

		// Unity's bool test on a Component turns false once the joint is destroyed. This block
		// therefore runs when the child's joint breaks, and nulling tenmaru makes it run only
		// once.
		if (tenmaru != null && !tenmaru_fixedjoint_) {
			tenmaru.GetComponent<AudioSource> ().PlayOneShot (break_clip);
			tenmaru.GetComponent<AudioSource> ().volume = 1f;
			tenmaru.transform.parent = null;

			tenmaru = null;
		
		}
		
	}

	/// <summary>
	/// Places a kago at shuffled slot num. If the slot equals kago_point.Length it goes at the
	/// child; otherwise it goes at this object's position offset by kago_point. randomList must
	/// hold more than num entries.
	/// </summary>
	void SetKagoneko (int num) {


		if (randomList [num] == kago_point.Length) {
			kago_ = Instantiate (Resources.Load ("Prefabs/kago"), tenmaru.transform.position, Quaternion.identity) as GameObject;
			kago_.transform.SetParent (tenmaru.transform);
			SetObjectTenmaru (kago_);
		} else {
			kago_ = Instantiate (Resources.Load ("Prefabs/kago"), new Vector3 (this.gameObject.transform.position.x + kago_point [randomList [num]].x, this.gameObject.transform.position.y + kago_point [randomList [num]].y, this.gameObject.transform.position.z), Quaternion.identity) as GameObject;

			kago_.transform.SetParent (this.gameObject.transform);

			SetObject (kago_);
		}
	}

	/// <summary>
	/// Same placement rule as SetKagoneko but with the kamidana prefab; here SetObject does the
	/// parenting.
	/// </summary>
	void SetKamidana (int num) {
		if (randomList [num] == kago_point.Length) {
			kami_ = Instantiate (Resources.Load ("Prefabs/kamidana"), tenmaru.transform.position, Quaternion.identity) as GameObject;
			kami_.transform.SetParent (tenmaru.transform);
			SetObjectTenmaru (kami_);
		} else {
			kami_ = Instantiate (Resources.Load ("Prefabs/kamidana"), new Vector3 (this.gameObject.transform.position.x + kago_point [randomList [num]].x, this.gameObject.transform.position.y + kago_point [randomList [num]].y, this.gameObject.transform.position.z), Quaternion.identity) as GameObject;
			SetObject (kami_);
		}
	}


	/// <summary>
	/// The prefab must carry a FixedJoint2D; connecting it to this Rigidbody2D makes obj move with
	/// the part.
	/// </summary>
	void SetObject (GameObject obj) {
		obj.transform.SetParent (this.gameObject.transform);

		obj.GetComponent<FixedJoint2D> ().connectedBody = this.gameObject.GetComponent<Rigidbody2D> ();
	}

	void SetObjectTenmaru (GameObject obj) {
		obj.transform.SetParent (tenmaru.transform);

		obj.GetComponent<FixedJoint2D> ().connectedBody = tenmaru.GetComponent<Rigidbody2D> ();
	}


	/// <summary>
	/// Only one child is used, and "_d" is checked before "_p". Finding one also caches its
	/// FixedJoint2D for FixedUpdate.
	/// </summary>
	void SetChildTenmaru () {

		if (GetBoolChild_D () || GetBoolChild_P ()) {

			tenmaru.GetComponent<SpriteRenderer> ().color = moji_color [StageManager.GetDifficultyNow ()];

			GameObject wall_ = Instantiate (wall_xs [StageManager.GetDifficultyNow ()], this.gameObject.transform.position, Quaternion.identity);

			wall_.transform.SetParent (tenmaru.transform);

			wall_.GetComponent<FixedJoint2D> ().connectedBody = tenmaru.GetComponent<Rigidbody2D> ();

			max_num = kago_point.Length + 1;
		}


	}

	bool GetBoolChild_D () {

		foreach (Transform child	in	transform) {

			if (child.name == "_d") {
				tenmaru = child.gameObject;

				tenmaru_fixedjoint_ = tenmaru.GetComponent (typeof(FixedJoint2D));


				return true;
			}
		}

		return false;
	}

	bool GetBoolChild_P () {

		foreach (Transform child	in	transform) {

			if (child.name == "_p") {
				tenmaru = child.gameObject;

				tenmaru_fixedjoint_ = tenmaru.GetComponent (typeof(FixedJoint2D));
				return true;
			}
		}

		return false;
	}



	/// <summary>
	/// Forwards the reset only while the child still has its joint.
	/// </summary>
	public void SetTenmaruReset () {
		if (tenmaru != null && tenmaru_fixedjoint_) {
			tenmaru.GetComponent<parts_tenmaru> ().SetResetCount ();
		}
	}
}
