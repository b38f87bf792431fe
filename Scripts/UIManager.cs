/*
 * Holds the stage-selection menu state in static fields and builds the Japanese captions shown for
 * it. The state covers the chosen word sheet, its distinct genres and the stages of the chosen
 * genre. One persistent MonoBehaviour instance supplies the word data asset. Callers pick a sheet
 * with SetUIStageSheetName, then a genre with SetUIStage, then a stage index with SetStageSetting,
 * which copies that stage into StageManager. Price and difficulty index come from the sheet-name
 * prefix, and clear and purchase flags are read from SaveDataManager by stage name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class UIManager : MonoBehaviour
{
	[SerializeField]
	public static UIManager instance;
	public Entity_ixbero_word entity_Ixbero_Word;

	public static string UI_select_sheet_name;
	public static Entity_ixbero_word.Sheet Word_sheet;
	public static string Now_Diffculty;
	public static string Now_type_jp;
	public static string Now_type;

	public static List<string> Word_types_jp = new List<string> ();
	public static List<string> Word_types = new List<string> ();
	/// <summary>
	/// Each inner list is [stage_level, stage_name, formal_name, stage_description, sponsor_name];
	/// index 1, the stage name, is the key used for save lookups.
	/// </summary>
	public static List<List<string>> stage_Word_stage_levels = new List<List<string>> ();

	/// <summary>
	/// The first instance to wake is kept as the shared instance, and later copies are destroyed.
	/// </summary>
	void Awake(){
		if (instance != null) {
			Destroy (gameObject);
		} else if (instance == null) {
			instance = this;
		}
		DontDestroyOnLoad (gameObject);
	}

	void Start ()
	{
		
	}

	/// <summary>
	/// As a side effect this sets Now_Diffculty, which later stage captions read; an unknown key
	/// yields an empty name.
	/// </summary>
	public static string GetRandomDiffcultyText_jp(string diff){
		Now_Diffculty = GetDiffcultyName_jp (diff);
		return "現在の" + GetDiffcultyName_jp (diff) + "工事のジャンル一覧";
	}

	public static string GetStandardDiffcultyText_jp(string diff){
		Now_Diffculty = GetDiffcultyName_jp (diff);
		return "重要な" + GetDiffcultyName_jp (diff) + "工事のジャンル一覧";
	}

	public static string GetStandardExtraDiffcultyText_jp(){
		Now_Diffculty = GetDiffcultyName_jp ("special");
		return "超" + GetDiffcultyName_jp ("special") + "工事のジャンル一覧";
	}

	public static string GetDiffcultyName_jp(string diff){
		switch (diff) {
		case "easy":
			return "小型";
		case "normal":
			return "中型";
		case "expert":
			return "大型";
		case "super":
			return "特大";
		case "special":
			return "一流";
		}
		return string.Empty;
	}

	public static string GetRandomStageText_jp(){
		return Now_Diffculty + "工事：ジャンル「" + Now_type_jp + "」";
	}

	public static string GetsStandardStageText_jp(){
		// N0 prints the price with no decimals and digit grouping for the current culture, e.g.
		// 12000 as "12,000".
		return Now_type_jp + "な" + Now_Diffculty + "重要工事：" + GetStandardPrice ().ToString ("N0") + "均一";
	}

	public static string GetsStandardStageSpecialExtraText_jp(){
		return "超一流工事：" + GetStandardPrice ().ToString ("N0") + "均一";
	}

	public static string GetsStandardStageTutorialText_jp(){
		return Now_Diffculty + "試用工事：ジャンル「中途リアル社」";
	}

	public static void SetUIStageSheetName(string sheet_name){
		UI_select_sheet_name = sheet_name;
		SetUIStageType ();
	}

	public static void SetUIStageType(){
		// Needs Awake to have set instance first, and the sheet name must match exactly.
		Word_sheet = instance.entity_Ixbero_Word.sheets.Find (s => s.name.Equals(UI_select_sheet_name));

		Word_types_jp.Clear ();
		Word_types.Clear ();
		// Both lists are appended together on the first row of each new Type_jp, so index i in one
		// matches index i in the other, in sheet order.
		foreach (Entity_ixbero_word.Param p in Word_sheet.list) {
			if (!Word_types_jp.Contains (p.Type_jp)) {
				Word_types_jp.Add (p.Type_jp);
				Word_types.Add (p.Type);
			}
		}

	}


	public static void SetUIStage(string type_name){
		Now_type = type_name;

		stage_Word_stage_levels.Clear ();
		// Rows are matched on Type, while Type_jp is also stored so the stage captions can show
		// the Japanese genre.
		foreach (Entity_ixbero_word.Param p in Word_sheet.list) {
			if (p.Type == Now_type) {
				stage_Word_stage_levels.Add (new List<string> () { p.stage_level.ToString(), p.stage_name , p.formal_name , p.stage_description, p.sponsor_name});
				Now_type = p.Type;
				Now_type_jp = p.Type_jp;
			}
		}
	}

	public static bool GetBoolTypeStageNumber(int number){
		// This returns true for any number up to Count - 1, so with three stages, 0 to 2 give true
		// and 3 gives false.
		if (number > stage_Word_stage_levels.Count - 1) {
			return false;
		}
		return true;
	}

	public static string GetTypeText_jp(int number){
		if (number > Word_types_jp.Count - 1) {
			return null;
		}
		return Word_types_jp [number];
	}

	public static string GetTypeText(int number){
		if (number > Word_types_jp.Count - 1) {
			return null;
		}
		return Word_types [number];
	}

	public static bool GetTypeAllCleared(int number){
		return GetTypeClear (GetTypeText_jp (number));
	}

	/// <summary>
	/// Compares against Type_jp, so pass a Japanese genre caption; true when every stage of that
	/// genre is cleared.
	/// </summary>
	public static bool GetTypeClear(string type){

		// With no matching rows both counts stay 0 and the genre counts as cleared; with 3 rows
		// and 2 cleared it returns false.
		int clear_count = 0;
		int number = 0;

		// タイプによって分岐
		foreach(Entity_ixbero_word.Param p in Word_sheet.list){
			if (p.Type_jp == type) {
				if (SaveDataManager.GetBoolClearStage (p.stage_name)) {
					clear_count++;
				}
				number++;
			}
		}

		if (clear_count == number) {
			return true;
		}
		return false;
	}

	public static bool GetStageClearNumber(int num){
		// num must be a valid index into stage_Word_stage_levels.
		if (SaveDataManager.GetBoolClearStage (stage_Word_stage_levels [num] [1])) {
			return true;
		}
		return false;
	}

	public static bool GetStageBoughtNumber(int num){
		if (SaveDataManager.GetBoolBoughtStage(stage_Word_stage_levels[num][1])) {
			return true;
		}
		return false;
	}



	// text
	public static void SetMessageStandardStart(){
		StageManager.stage_playmode = "standard";
		// StageManager.stage_name must already be set, e.g. by SetStageSetting; a cleared stage
		// picks the "_re" resource.
		if (SaveDataManager.GetBoolClearStage (StageManager.stage_name)) {
			phaseManager.SetStringResource ("UI_standard_start_re");
		} else {
			phaseManager.SetStringResource ("UI_standard_start");
		}
	}

	public static void SetMessageRandomStart(){
		StageManager.stage_playmode = "random";
		if (SaveDataManager.GetBoolClearStage (StageManager.stage_name)) {
			phaseManager.SetStringResource ("UI_random_start_re");
		} else {
			phaseManager.SetStringResource ("UI_random_start");
		}
	}

	public static void SetStageSetting(int num){
		phaseManager.stage_difficulty_number = GetStandardPriceNumber();
		StageManager.stage_name = stage_Word_stage_levels [num] [1];
		StageManager.stage_formal_name = stage_Word_stage_levels [num] [2];
		StageManager.stage_description = stage_Word_stage_levels [num] [3];
		StageManager.sponsor_name = stage_Word_stage_levels [num] [4];
		// Tutorial-genre stages are forced to "practice"; other stages have the field reset to
		// empty.
		if (Now_type == "Tutorial") {
			StageManager.stage_difficulty = "practice";
		} else {
			StageManager.stage_difficulty = string.Empty;
		}
		StageManager.SetStageParts ();
	}

	public static int GetStandardPrice(){
		// The practice sheet is free and maps to index 0.
		if (UI_select_sheet_name == "practice") {
			return 0;
		}
		return phaseManager.stage_difficulty_price [GetStandardPriceNumber ()];
	}

	public static int GetStandardPriceNumber(){
		if (UI_select_sheet_name == "practice") {
			return 0;
		}
		// Any other sheet name must contain an underscore, since the text before the first one is
		// taken as the difficulty; "expert_x" gives "expert" and index 2.
		int index = UI_select_sheet_name.IndexOf ("_"); 
		string difficulty = UI_select_sheet_name.Substring (0, index);

		return GetStandardNumber (difficulty);
	}

	private static int GetStandardNumber(string difficulty){
		// "easy" has no case here, so it falls through to 0 like practice.
		switch (difficulty) {
		case "practice":
			return 0;
		case "normal":
			return 1;
		case "expert":
			return 2;
		case "super":
			return 3;
		case "special":
			return 4;
		case "specialextra":
			return 5;
		}
		return 0;
	}





}
