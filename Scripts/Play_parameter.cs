/*
 * Refreshes the HUD every frame from StageManager and PlayManager statics. The level and target
 * labels are written on the first Update. After that it updates height, concrete count, next part
 * name and parts remaining.
 */
using UnityEngine;
using UnityEngine.UI;

public class Play_parameter : MonoBehaviour {



	[SerializeField]
	Text target_height_text;
	[SerializeField]
	Text now_teight_text;
	[SerializeField]
	Text teight_text;



	Color height_color;

	float target_height;


	[SerializeField]
	Text concrete_num;

	[SerializeField]
	Text level;
	[SerializeField]
	Text level_difficulty;
	[SerializeField]
	Text next_parts;
	[SerializeField]
	Text remain_parts;

	bool parameter_once;


	/// <summary>
	/// Labels for the height readout: string_minus is shown below the target, string_plus at or
	/// above it.
	/// </summary>
	string string_minus = "残り";
	string string_plus = "高さ";

	// Use this for initialization
	void Start () {

		teight_text.text = string_minus;
		height_color = target_height_text.color;

		// Replaces the serialized level_difficulty reference with the Text found at this path.
		level_difficulty = this.gameObject.transform.Find ("Controller/Level_Score/difficulty").gameObject.GetComponent<Text> ();


		// The comparison in SetParameterHeight uses this copy, while the displayed remainder reads
		// StageManager.target_height directly.
		target_height = StageManager.target_height;
	}

	// Update is called once per frame
	void Update () {

		if (!parameter_once) {
			SetParameterOnce ();
		}


		SetParameterHeight ();


		concrete_num.text = StageManager.now_concrete.ToString ();

		next_parts.text = PlayManager.next_parts.transform.name;

		// Parts remaining is the stage part count minus parts_number; for example, 20 parts with
		// parts_number 7 shows 13.
		remain_parts.text = (PlayManager.instance.stage_parts.Count - PlayManager.parts_number).ToString ();

	}


	void SetParameterOnce () {

		target_height_text.text = StageManager.GetHeightDisplay (StageManager.target_height);
	
		level.text = StageManager.stage_moji_level.ToString ();

		level_difficulty.text = StageManager.GetDifficultyDisplay (StageManager.stage_difficulty);

		parameter_once = true;

	}

	void SetParameterHeight(){

		// Below the target it shows the distance still to go in the original colour. At or above
		// the target it shows the absolute height in magenta.
		if (StageManager.now_height < target_height) {

			teight_text.text = string_minus;

			now_teight_text.text = StageManager.GetHeightDisplay (StageManager.target_height - StageManager.now_height);

			now_teight_text.color = height_color;

		} else {

			teight_text.text = string_plus;

			now_teight_text.text = StageManager.GetHeightDisplay (StageManager.now_height);
			now_teight_text.color = Color.magenta;
		}
	}
}
