/*
 * Holds global static state: the current phase as a string, the character message text and
 * per-difficulty tables. Awake keeps the first instance across scene loads and destroys later
 * duplicates. SetStringResource loads message text through PlayManager.GetTextResources, choosing
 * a variant by tutorial state and play level.
 */
using UnityEngine;

public class phaseManager : MonoBehaviour {


	[SerializeField]
	public static phaseManager instance;

	public static string Phase = "start";

	public static string Choice = string.Empty;

	public static string message = string.Empty;

	public static Sprite charactor = null;

	public static int stage_difficulty_number;

	/// <summary>
	/// The price, price_text and requestnumber arrays share the same difficulty index, with six
	/// entries each.
	/// </summary>
	public static int[] stage_difficulty_price = new int[] {
		
		0,
		300000,
		600000,
		1000000,
		1200000,
		1500000,
	};


	public static string[] stage_difficulty_price_text = new string[] {

		"中途リアル社のお仕事",
		"中型工事(300,000均一)",
		"大型工事(600,000均一)",
		"特大工事(1,000,000均一)",
		"一流の工事(1,200,000均一)",
		"超一流の工事(1,500,000均一)",
	};


	public static int[] stage_difficulty_requestnumber = new int[] {

		13,
		15,
		17,
		19,
		20,
		20

	};


	public static int stage_sample_requestnumber = 10;


	/// <summary>
	/// Play-level thresholds in ascending order, used to choose the select message.
	/// </summary>
	public static int[] stage_text_difficulty = new int[] {

		20,
		25,
		30,
		35,
		45,
		50,
		55,
		60,
		65,
		70


	};



	void Awake(){
		if (instance != null) {
			Destroy (gameObject);
		} else if (instance == null) {
			instance = this;
		}

		DontDestroyOnLoad (gameObject);
	}


	void Update () {

	}

	public static void setPhaseStart (){
		Phase = "start";
	}

	public static void setPhaseWait (){
		Phase = "wait";
	}

	public static void setPhaseDraw (){
		Phase = "draw";
	}


	public static void setPhaseBuild() {
		Phase = "build";
	}


	public static void setPhaseEnd() {
		Phase = "end";
	}


	public static void SetStringResource (string resource_name) {

		message = PlayManager.GetTextResources ("Text/UI_charactor_text/" + resource_name);


		// The base message is loaded first, and the branches below may replace it. Before the
		// tutorial is cleared, select and tutorial use their "first" variants. After it is
		// cleared, select uses the variant for the current level. Random select past the top
		// threshold uses "all".
		if (resource_name == "UI_standard_select" && !SaveDataManager.GetTutorialCleared()) {
			
			message = PlayManager.GetTextResources ("Text/UI_charactor_text/UI_standard_first_select");

		} else if (resource_name == "UI_standard_tutorial" && !SaveDataManager.GetTutorialCleared()) {

			message = PlayManager.GetTextResources ("Text/UI_charactor_text/UI_standard_first_tutorial");

		}else if (resource_name == "UI_standard_select") {

			SetStringResourcePhaseSelect ();


		} else if (resource_name == "UI_random_select" && SaveDataManager.GetPlayLevel () > stage_text_difficulty [stage_text_difficulty.Length - 1]) {

			message = PlayManager.GetTextResources ("Text/UI_charactor_text/UI_random_select_all");

		}

	}

	public static void SetStringResourcePhaseSelect () {

		if (SaveDataManager.GetTutorialCleared()) {
			
			message = PlayManager.GetTextResources ("Text/UI_charactor_text/UI_standard_select_" + GetStringStageAutoLengthNumber());
		}
	}

	/// <summary>
	/// The loop runs from the top down and ends on the lowest index whose threshold is above the
	/// level. For example, level 32 gives 3 (threshold 35), and level 10 gives 0.
	/// </summary>
	static int GetStringStageAutoLengthNumber () {
		int stage_num = 0;

		for (int i = stage_text_difficulty.Length; i > 0; i--) {
			if(SaveDataManager.GetPlayLevel () < stage_text_difficulty [i - 1]) {
				stage_num = i - 1;
			}
		}

		// From the top threshold up the result is Length + 1, i.e. 11, skipping 10.
		if (SaveDataManager.GetPlayLevel () >= stage_text_difficulty[stage_text_difficulty.Length - 1]) {
			stage_num = stage_text_difficulty.Length + 1;
		}

		return stage_num;
	}

	/// <summary>
	/// True when the current message equals the text freshly loaded for resource_name.
	/// </summary>
	public static bool GetBoolStringResource (string resource_name) {

		if (message == PlayManager.GetTextResources ("Text/UI_charactor_text/" + resource_name)) {
			return true;
		}

		return false;
	}



}
