/*
 * Drives the play phases on each physics step. Start publishes the main camera, the crane object
 * and this controller through static fields. In "start" and "draw" it opens the success UI or,
 * once per round, turns the crane on; a set mistake_name drops the game to "wait". In "build",
 * SetSafetyJudgment times the landing, and SetPhaseWait then resets the timers and flags for the
 * next round.
 */
using UnityEngine;




public class PlayFunction : MonoBehaviour {


	float time;
	float change_time = 1.5f;

	float wait_time;
	float to_wait_time = 3.5f;

	GameObject main_camera;

	bool ClaneSetting;

	// Use this for initialization
	void Start () {

		GameObject root = this.gameObject.transform.root.gameObject;

		PlayManager.main_camera = root.transform.Find ("Main Camera").gameObject;


		PlayManager.crane_object = this.gameObject.transform.root.transform.Find ("Main Camera/CraneObject").gameObject;

		StageManager.controller_object = this.gameObject;

	

	}

	void FixedUpdate () {

		switch (phaseManager.Phase) {
			case "wait":


			if (PlayManager.GetBoolGameOver()) {

					PlayManager.UI_parent.GetComponent<UI_PlayCanvasFunction> ().SetOpenFail ();

			}

				break;
			case "start":
			case "draw":

			if (PlayManager.GameClear) {

					PlayManager.UI_parent.GetComponent<UI_PlayCanvasFunction> ().SetOpenSuccess ();
				} else {
					// ClaneSetting limits SetClaneOn to one call per round, until SetPhaseWait
					// clears it.
					if (!ClaneSetting) {
						SetClaneOn ();
					}
				}
				if (PlayManager.mistake_name != null) {
					SetPhaseWait ();
				}

				break;


			case "build":

				SetSafetyJudgment ();

				break;
			case "end":

				break;
			default:

				break;
		
		}
	
	}

	public void SetClaneOn () {


		PlayManager.SetClaneOn ();

		ClaneSetting = true;
	}

	public void SetSafetyJudgment (){

		// A part counts as landed when to_build is true or when it is the first part.
		if (PlayManager.to_build || PlayManager.parts_number == 0) {


			time += Time.deltaTime;


			// With GameClear, time * 1.5 > 1.5 holds after just over 1 second, instead of 1.5 s
			// otherwise. Because time is not reset here, SetClaneNowPartsCountUp is then called on
			// every step.
			if (PlayManager.GameClear && time * 1.5f > change_time){
				PlayManager.SetClaneNowPartsCountUp();
			}else if(!PlayManager.GameClear && time > change_time){
				SetPhaseWait ();
			}
		}else {
			
			wait_time += Time.deltaTime;

 			// After 3.5 s without a landing the round is marked "mistake", unless "pre_mistake" is
 			// already set.
 			if (wait_time > to_wait_time) {
				if (PlayManager.mistake_name != "pre_mistake") {
					PlayManager.mistake_name = "mistake";
				}

				if (PlayManager.GetBoolGameOver () ) {

					PlayManager.UI_parent.GetComponent<UI_PlayCanvasFunction> ().SetOpenFail ();
				}

				SetPhaseWait ();
			}
		}
	}

	/// <summary>
	/// Resets the camera and to_build before switching to "wait", then clears the crane flag and
	/// both timers.
	/// </summary>
	public void SetPhaseWait (){
		PlayManager.SetCameraDistance ();

		PlayManager.SetToBuildSwitch(false);

		phaseManager.setPhaseWait ();

		ClaneSetting = false;	

		time = 0;
		wait_time = 0;
	}

}
