/*
 * Manages a placed concrete piece. It counts against the stage supply on Start, then its joints
 * are watched on each physics step for load and breakage, it is coloured by load, and it is frozen
 * once three more parts have been built. force_percent keeps the peak load ratio. Overload or
 * far-off anchors break the joints, turn the piece red, clear its constraints and remove its
 * concrete_connect script.
 */
using UnityEngine;

public class concrete_move : MonoBehaviour {

    SpriteRenderer sprite_renderer;

    concrete_move Concrete_Move_;

    concrete_connect Concrete_Connect_;

    public Color[] color_vari;

    public Color color_free;

    public float force_percent;

    //distancejointコンポーネント取得用の変数
    DistanceJoint2D distancejoint;
	Component distancejoint_;
	Rigidbody2D rigidbody2D_;

    //fixedjointコンポーネント取得用の変数
    Component fixedjoint_;
	FixedJoint2D fixedjoint;

	Animator anima;

	int parent_number;

	float fixed_force;

	float fixed_torque;

	float distance_force;

	bool checkForce;

	float disconnect_float = 10f;

	Vector2 zero = new Vector2(0,0);


	// Use this for initialization
	void Start () {

        sprite_renderer = gameObject.GetComponent<SpriteRenderer>();

		distancejoint = gameObject.GetComponent<DistanceJoint2D>();
		distancejoint_ = gameObject.GetComponent(typeof(DistanceJoint2D));
		fixedjoint = gameObject.GetComponent<FixedJoint2D>();
		fixedjoint_ = gameObject.GetComponent(typeof(FixedJoint2D));
		rigidbody2D_ = gameObject.GetComponent<Rigidbody2D> ();
		anima = gameObject.GetComponent<Animator> ();

        // Each piece that starts consumes one unit of StageManager.now_concrete and calls
        // SaveDataManager.SetConcrePointPlusOne.
        StageManager.now_concrete = StageManager.now_concrete - 1;

        SaveDataManager.SetConcrePointPlusOne();

        parent_number = PlayManager.parts_number;

        Concrete_Move_ = gameObject.GetComponent<concrete_move>();
        Concrete_Connect_ = gameObject.GetComponent<concrete_connect>();
    }

	public void DestoyAnime(){
		anima.enabled = false;
	}

	void FixedUpdate () {
		// Physics is switched on only on a step where TouchManager has no selected object.
		if (TouchManager.selectedGameObject == null && !rigidbody2D_.simulated) {
			rigidbody2D_.simulated = true;
		}
        // When parts_number is exactly three above the value stored in Start (e.g. placed at 5,
        // frozen at 8), the piece is pinned and this script disabled. That ends all later joint
        // and load checks.
        if (rigidbody2D_.simulated && PlayManager.parts_number - parent_number == 3) {
			SetFixedConcrete ();
		}
        if (fixedjoint_) {
			if (GetFixedDisconnected ()) {
				fixedjoint.enabled = false;
			}
			if (!checkForce) {
				SetFixedForce ();
				checkForcePercent ();
			}
        }
		if (distancejoint_) {
			if (GetDistanceDisconnected ()) {
				distancejoint.enabled = false;
			}
			if (!checkForce) {
				SetDistanceForce ();
				checkForcePercent ();
			}
		}
	}

	void SetDistanceForce(){
		// Load ratio is the reaction force magnitude divided by breakForce; e.g. 40 against 100
		// gives 0.4, and an infinite breakForce gives 0. force_percent only grows, so it holds the
		// peak.
		distance_force = Mathf.Abs(Vector2.Distance(zero, distancejoint.reactionForce));
		distance_force = distance_force / (distancejoint.breakForce);
		if (distance_force > force_percent) {
			force_percent = distance_force;
		}
	}

	void SetFixedForce(){
		fixed_force = Mathf.Abs(Vector2.Distance(zero, fixedjoint.reactionForce));
		fixed_force = fixed_force / (fixedjoint.breakForce);
		if (fixed_force > force_percent) {
			force_percent = fixed_force;
		}

		// Torque over breakTorque competes for the same peak as the force ratios.
		fixed_torque = Mathf.Abs (fixedjoint.reactionTorque);
		fixed_torque = fixed_torque / (fixedjoint.breakTorque);
		if (fixed_torque > force_percent) {
			force_percent = fixed_torque;
		}
	}

	void checkForcePercent(){
		if (rigidbody2D_.simulated && !checkForce) {
			// Above 0.95 the piece turns red, drops its distance joint and goes through
			// destroyCall. Above 0.5 it takes color_vari[0]; e.g. a peak of 0.6 does. Otherwise
			// only pieces with a distance joint reset to color_free.
			if (force_percent > 0.95f) {
				SetRedColor ();
				if (distancejoint_) {
					distancejoint.enabled = false;
				}
				destroyCall ();
			} else if (force_percent > 0.5f) {
				sprite_renderer.color = color_vari [0];
			}
            else if (distancejoint_){
                sprite_renderer.color = color_free;
            }
		}
	}
		

	void destroyCall() {
		gameObject.GetComponent<concrete_connect> ().DestroyObject ();
		// With checkForce true, load sampling and recolouring stop for good for this piece.
		checkForce = true;
	}

	bool GetDistanceDisconnected(){
		// A mistake or pre_mistake that names this object disables the joint without the red break
		// handling.
		if (PlayManager.mistake_name == "mistake" && PlayManager.GetObjectNumberThere (gameObject.name)) {
			return true;
		}
		if (PlayManager.mistake_name == "pre_mistake" && PlayManager.GetObjectPreNumberThere (gameObject.name)) {
			return true;
		}
		// The limits are plus and minus 10 in x but only minus 10 in y, so an anchor far above
		// never counts as broken.
		if (distancejoint.connectedAnchor.y < -disconnect_float | distancejoint.connectedAnchor.x < -disconnect_float | distancejoint.connectedAnchor.x > disconnect_float) {
			SetBreakDistance ();
			return true;
		} else {
			return false;
		}
	}
	bool GetFixedDisconnected(){
		// A missing connected body only disables the joint; there is no red colour and no
		// destroyCall.
		if (fixedjoint.connectedBody == null) {	
			return true;
		}
		if (fixedjoint.connectedAnchor.y < -disconnect_float | fixedjoint.connectedAnchor.x < -disconnect_float | fixedjoint.connectedAnchor.x > disconnect_float) {
			SetBreakFix ();
			return true;
		} else {
			return false;
		}
	}

	void SetFixedConcrete(){
        // Freezing position and rotation pins the body. SetRedColor later clears all constraints
        // through SetMovedConcrete.
        rigidbody2D_.constraints = RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePosition;
        Concrete_Move_.enabled = false;
    }

    void SetMovedConcrete()
    {
        rigidbody2D_.constraints = RigidbodyConstraints2D.None;
    }

    void SetBreakFix(){
		if (!checkForce) {
			destroyCall ();
		}
        SetRedColor();
		if (distancejoint_) {
			distancejoint.enabled = false;
		}
		fixedjoint.enabled = false;
	}
	void SetBreakDistance(){
		if (!checkForce) {
			destroyCall ();
		}
        SetRedColor();
		if (fixedjoint_) {
			fixedjoint.enabled = false;
		}
		if (distancejoint.connectedBody != null) {
			distancejoint.connectedBody = null;
		}
		distancejoint.enabled = false;
	}
    void SetRedColor(){
        sprite_renderer.color = color_vari[1];
        SetMovedConcrete();
    }
}
