/*
 * Handles UI buttons. Some presses are forwarded to PlayManager and phaseManager, and others show
 * or hide the UP and Down objects. Start finds the down button's EventTrigger by path and hides
 * both objects.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayController : MonoBehaviour {

	[SerializeField]
	GameObject UP;
	[SerializeField]
	GameObject Down;

	EventTrigger down_button;

	// Use this for initialization
	void Start () {

		GameObject down = this.gameObject.transform.Find ("Controller/cameraDown_Button").gameObject;
		down_button = down.GetComponent <EventTrigger> ();
		UP.SetActive (false);
		Down.SetActive (false);
	}

	void FixedUpdate () {

		// Down is forced hidden on every physics step while the down button's trigger is disabled,
		// so SetDownTrueCamera has no lasting effect then.
		if (!down_button.enabled) {
			Down.SetActive (false);
		}

	
	}


	/// <summary>
	/// Turns the crane off and moves the phase to "build".
	/// </summary>
	public void SetClaneOff () {
		PlayManager.SetClaneOff ();
		phaseManager.setPhaseBuild ();
	}

	public void SetFixedDown () {
		PlayManager.SetClanePrePartsCountUp ();
	}

	public void SetNotFixedUp () {
		PlayManager.SetClanePartsResetButton ();
	}

	public void SetUpTrueCamera () {

			UP.SetActive (true);
	}

	public void SetDownTrueCamera () {

			Down.SetActive (true);
	}

	public void SetFalseCamera () {
	
		UP.SetActive (false);
		Down.SetActive (false);
	}



}
