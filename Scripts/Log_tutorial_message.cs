/*
 * Drives a tutorial message box that follows PlayManager.parts_number, with its lines loaded from
 * a ';'-separated Resources text asset named by txt_name. Each Update picks the text for the
 * current part. A tap on a "TapArea" object after enough concrete has been used plays the pop-up
 * animation and sound and shows that part's follow-up line. strings_message_bool records which
 * parts have already shown their follow-up; slot 1 also marks that the first prompt was shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class Log_tutorial_message : MonoBehaviour {

	// Use this for initialization

	int concre_start;

	/// <summary>
	/// A tap counts once now_concrete falls below concre_start minus concre_limit, or below
	/// concre_point. For example, starting at 150 it counts from 129. Starting at 100 it counts at
	/// once, since 100 is below 115.
	/// </summary>
	int concre_limit = 20;

	int concre_point = 115;

	string[] strings_message;

	bool[] strings_message_bool = new bool[4];

	int count;

	public string txt_name;

	Text text_message;

	Animator animator;

	AudioSource audiosource;

	void Start () {

		concre_start = StageManager.now_concrete;

		TextAsset script = Resources.Load("Text/" + txt_name) as TextAsset;
		// Pieces used: 0 for part 0, 1 for the first prompt, 2, 4 and 6 for the tap follow-ups of
		// parts 1 to 3, 3 and 5 for the waiting text of parts 2 and 3, and 7 for later parts. The
		// asset therefore needs at least eight pieces.
		strings_message = script.text.Split (';');

		text_message = gameObject.transform.Find("Text").GetComponent<Text>();

		animator = gameObject.GetComponent<Animator>();

		audiosource = gameObject.GetComponent<AudioSource>();

	}
	
	// Update is called once per frame
	void Update () {
		count = PlayManager.parts_number;
		switch (PlayManager.parts_number) {

		case 0:

				text_message.text = strings_message [0];
				break;

			// count holds the current part number, whose step is pending; strings_message_bool[count]
			// marks that step as shown, so the pop-up animation and sound fire once.
			case 1:
			if(GetBoolMassageChange()){
				animator.Play ("LogSpawn_animation",0,0);
				audiosource.Play();
                text_message.text = strings_message[2];
                strings_message_bool [count] = true;
				count = PlayManager.parts_number;
			} else if(!strings_message_bool [count]){
				text_message.text = strings_message[1];
			}
			break;

			case 2:
			if(GetBoolMassageChange()){
				animator.Play ("LogSpawn_animation",0,0);
				audiosource.Play();
				text_message.text = strings_message[4];
				strings_message_bool [count] = true;
				count = PlayManager.parts_number;
			} else if(!strings_message_bool [count]){
				if (strings_message_bool [1]) {
					text_message.text = strings_message [3];
				} else {
					SetMessageFirst ();
				}
			}
			break;

			case 3:
			if(GetBoolMassageChange()){
				animator.Play ("LogSpawn_animation",0,0);
				audiosource.Play();
				text_message.text = strings_message[6];
				strings_message_bool [count] = true;
				count = PlayManager.parts_number;
			} else if(!strings_message_bool [count]){
				if (strings_message_bool [1]) {
					text_message.text = strings_message [5];
				} else {
					SetMessageFirst ();
				}
			}
			break;

			default:
			if(strings_message_bool [1]){
				text_message.text = strings_message [7];
			} else {
				SetMessageFirst ();
			}
			break;
		}
	}

	bool GetBoolMassageChange(){
		if (TouchManager.selectedGameObject != null && TouchManager.selectedGameObject.name.IndexOf ("TapArea") != -1 && !strings_message_bool [count] ) {
			if (StageManager.now_concrete < concre_start - concre_limit || StageManager.now_concrete < concre_point) {
				return true;
			} else {
				return false;
			}
		} else {
			return false;
		}
	}
	void SetMessageFirst(){
		text_message.text = strings_message[1];
		strings_message_bool [1] = true;
		count = PlayManager.parts_number;
	}
}
