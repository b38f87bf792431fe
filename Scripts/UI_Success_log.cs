/*
 * Shows result pop-ups and plays sounds, polling phaseManager.Phase and PlayManager state every
 * frame. mistake_string and alerm_string remember which pop-up was last shown, so each is
 * activated and heard once per change rather than every frame. A later phase clears them, which
 * lets the pop-up show again. The two public methods only activate their own pop-up.
 */
using UnityEngine;
using UnityEngine.UI;


public class UI_Success_log : MonoBehaviour {

    public GameObject success_object;
    
    public GameObject mitake_object;

    public GameObject premistake_object;

    public GameObject height_over_object;

    public GameObject lastone_object;

    public GameObject ConcreteAlarm_object;

    public GameObject ConcreteZero_object;

    public GameObject Up_spin_object;
    public GameObject Down_fix_object;

    string fixed_string;

	string mistake_string;

	bool height_over_now;

	string alerm_string;

	AudioSource success_audio;
	public AudioClip audio_premistake;
	public AudioClip audio_mistake;
	public AudioClip audio_good;
	public AudioClip audio_fanfale;

    // Use this for initialization
    void Start () {
		success_audio = gameObject.GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
		
		switch (phaseManager.Phase) {

		case "wait":

			switch (PlayManager.mistake_name) {

			case "pre_mistake":
				if(mistake_string != "pre_mistake"){
					SetStartLog (premistake_object,audio_premistake);
					mistake_string = "pre_mistake";
				}
				break;

			case "mistake":
				if(mistake_string != "mistake"){
					SetStartLog (mitake_object,audio_mistake);
					mistake_string = "mistake";
				}
				break;

			default:
				// In the wait phase with no mistake, a height-over result shows its own pop-up
				// with the fanfare plus the good sound; otherwise the plain success pop-up shows.
				// Both set "success", so neither repeats during this wait.
				if (StageManager.GetBoolHeightOver () && !height_over_now && mistake_string != "success") {
					SetStartLog (height_over_object,audio_fanfale);
					success_audio.PlayOneShot (audio_good);
					height_over_now = true;
					mistake_string = "success";
				} else if (mistake_string != "success") {
					SetStartLog (success_object,audio_good);
					mistake_string = "success";
				}
				break;
			}
			// height_over_now survives only while the height is over, the last-two state is false
			// and the result was success. The draw phase reuses it so lastone_object shows only
			// once.
			if (!StageManager.GetBoolHeightOver () || PlayManager.GetBoolLastTwo () || mistake_string != "success") {
				height_over_now = false;
			}
			alerm_string = null;
			break;

		case "start":

			break;

		case "draw":
			// Clearing mistake_string lets the next wait or build phase show its result pop-up
			// again.
			mistake_string = null;
			if (PlayManager.GetBoolLastOne () && !height_over_now) {
				SetStartLog (lastone_object,audio_good);
				height_over_now = true;
			}
			// The zero alarm wins over the plain alarm. Once "ConcreteZero" is shown, the plain
			// alarm stays hidden until the wait phase clears alerm_string.
			if (StageManager.GetBoolConcreteZeroAlarm () && alerm_string != "ConcreteZero") {
				SetStartLog (ConcreteZero_object,audio_mistake);
				alerm_string = "ConcreteZero";
			} else if (StageManager.GetBoolConcreteAlarm () && alerm_string != "ConcreteAlarm" && alerm_string != "ConcreteZero") {
				SetStartLog (ConcreteAlarm_object,audio_mistake);
				alerm_string = "ConcreteAlarm";
			}
			break;

		case "build":

			switch (PlayManager.mistake_name) {

			case "pre_mistake":
				if(mistake_string != "pre_mistake"){
					SetStartLog (premistake_object,audio_premistake);
					mistake_string = "pre_mistake";
				}
				break;

			case "mistake":
				if(mistake_string != "mistake"){
					SetStartLog (mitake_object,audio_mistake);
					mistake_string = "mistake";
				}
				break;
			}
			break;

		}
	}

	void SetStartLog(GameObject log,AudioClip audio){
		log.SetActive (true);
		success_audio.PlayOneShot (audio);
	}

	public void SetFixedObjectLog(){
		Down_fix_object.SetActive (true);
	}
	public void SetSpinObjectLog(){
		Up_spin_object.SetActive (true);
	}
}
