/*
 * Keeps persistent progress behind static methods over the SaveData store: money, level, per-stage
 * scores, the bought or cleared stage list, a recent-clears list and lifetime counters. The two
 * lists are cached in static fields, loaded in Awake and written back to SaveData after each
 * change, so Awake must run before any list query. Counter getters cap what they report while the
 * stored counts keep rising.
 */
using System.Collections.Generic;
using UnityEngine;

public class SaveDataManager : MonoBehaviour{
    //プレイデータ関係
    static List<string> clear_stage_list = new List<string>();
    public static List<string> clear_stage_alllist = new List<string>();

    //その他
    public static int all_open_level = 60;
    public static int all_not_level = 15;
    [SerializeField]
    public static SaveDataManager instance;

    /// <summary>
    /// Maximum number of entries kept in clear_stage_alllist.
    /// </summary>
    private static int alllist_limit = 200;

    /// <summary>
    /// The first instance becomes instance, and any later one has its GameObject destroyed. Both
    /// cached lists are reloaded from SaveData on every Awake.
    /// </summary>
    private void Awake()
    {
        if (instance != null)
        {
            // すでにインスタンスがあったら自身を破棄 (2個目以降のインスタンスの破棄)
            Destroy(gameObject);
        }
        else if (instance == null)
        {
            instance = this;
        }

        DontDestroyOnLoad(gameObject);

        //何週でもクリアするならこっち
        clear_stage_list = SaveData.GetList<string>("clear_stage_list");
        clear_stage_alllist = SaveData.GetList<string>("clear_stage_alllist");
    }

	//Start
	void Start () {
    }

    //購入所持金
    public static void SetPlayMoney(int plusmoney){
        // Money saturates at 9,999,999; e.g. 9,999,000 + 5,000 stores 9,999,999. Negative amounts
        // are added with no lower bound.
        if (GetPlayMoney() + plusmoney >= 10000000) {
            SaveData.SetInt("money", 9999999);
        }else {
            SaveData.SetInt("money", GetPlayMoney() + plusmoney);
        }
    }
    public static int GetPlayMoney(){
        return SaveData.GetInt("money",0);
    }

    //売上達成度　スコア
    public static bool GetBoolScore(string stage_name, float score){
        // Returns true for a stage not yet cleared, or for a cleared stage whose score strictly
        // beats the saved one; an equal score gives false.
        if (GetBoolClearStage(stage_name)) {
            if (score > GetPlayScore(stage_name)) {
                return true;//ハイスコア
            }else {
                return false;
            }
        }else {
            return true;//アチーブ
        }
    }
    
    //売上達成度　クリア
    public static bool GetBoolClearStage(string stage_name){
        // List entries use the prefix "stage_ " with a space, while score keys use "stage_"
        // without one. Cleared means listed with a non-zero saved score, so a bought stage with
        // score 0 is not cleared.
        if (clear_stage_list.Contains("stage_ " + stage_name)) {
            if (GetPlayScore(stage_name) != 0) {
                    return true;
            }else{
                return false;
            }
        }else {
            return false;
        }
    }

    //売上達成度　購入
    public static bool GetBoolBoughtStage(string stage_name){
        if (clear_stage_list.Contains("stage_ " + stage_name)) {
            return true;
        }else {
            return false;
        }
    }
    //売上達成度　購入入力
    public static void SetBoughtStage(string stage_name){
        // No membership check is made: each call appends an entry and resets the stage's score key
        // to 0.
        clear_stage_list.Add("stage_ " + stage_name);
        SaveData.SetFloat("stage_" + stage_name, 0f);
        SaveData.SetList<string>("clear_stage_list", clear_stage_list);
    }

    //全ガレージリスト　状態
    public static void SetPlayAllList(){
        // An entry joins name, formal name, description and sponsor with commas, so its identity
        // depends on all four.
        string alltext = StageManager.stage_name + "," + StageManager.stage_formal_name + "," + StageManager.stage_description + "," + StageManager.sponsor_name;
        // Replaying the same entry moves it to the front instead of duplicating it.
        if (clear_stage_alllist.Contains(alltext)) {//前に進めたならば、既存を消す
            clear_stage_alllist.Remove(alltext);
        }

        // At 200 entries the last one, index 199 and the oldest, is dropped before insertion,
        // keeping the count at 200.
        if (clear_stage_alllist.Count >= alllist_limit) {//はみ出したなら最も古いものを消す
            clear_stage_alllist.RemoveAt(alllist_limit - 1);
        }

        clear_stage_alllist.Insert(0, alltext);//新たに追加
        
        SaveData.SetList<string>("clear_stage_alllist", clear_stage_alllist);
    }

    //売上達成度　達成
    public static void SetPlayScore(string stage_name, float score){
        // Lists the stage if needed and overwrites its score unconditionally; callers decide
        // whether the score is a record.
        if (!clear_stage_list.Contains("stage_ " + stage_name)) {
            clear_stage_list.Add("stage_ " + stage_name);
        }
        SaveData.SetFloat("stage_" + stage_name, score);
        SaveData.SetList<string>("clear_stage_list", clear_stage_list);
    }
    /// <summary>
    /// Unsaved stages read as 0, which GetBoolClearStage treats as not cleared.
    /// </summary>
    public static float GetPlayScore(string stage_name){
        return SaveData.GetFloat("stage_" + stage_name,0);
    }

    //工務店レベル
    public static void SetPlayLevel(int level){
        // The level only rises; equal or lower values are ignored.
        if (level > GetPlayLevel()) {
            SaveData.SetInt("level", level);
        }
    }
    public static int GetPlayLevel(){
        return SaveData.GetInt("level",0);
    }

    //指名リピート
    public static void SetPlayName(string name){
        SaveData.SetString("name",name);
    }
    public static string GetPlayName(){
        return SaveData.GetString("name",string.Empty);
    }

    //データ初期化
    public static void SetPlayReset(){
        SaveData.Clear();
        // Both lists are reread so that they match the emptied store.
        clear_stage_list = SaveData.GetList<string>("clear_stage_list");
        clear_stage_alllist = SaveData.GetList<string>("clear_stage_alllist");
    }

    /// <summary>
    /// Builds a string of num random digits, each 1 to 9 because Random.Range's int upper bound is
    /// exclusive. num 0 returns null, not an empty string.
    /// </summary>
    public static string GetCountRandom(int num){
        string str_num = null;
        for (int i = 0; i < num; i++) {
            str_num += Random.Range(1, 10);
        }
        return str_num;
    }

    //特定のステージたち
    // プレイ画面以外でのチュートリアルフラグ
    public static bool GetTutorialCleared(){
        // Reports true if the first comma field of any line in this resource names a cleared
        // stage. The resource must exist, since a failed load leaves levelTextAsset null.
        TextAsset levelTextAsset = Resources.Load("Text/UI_stage_text/word_standard_practice") as TextAsset;
        string[] levelString = levelTextAsset.text.Split('\n');

        for (int i = 0; i < levelString.Length; i++)
        {
            string[] fields = levelString[i].Split(',');
            if (GetBoolClearStage(fields[0])) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The reported count caps at 999 while the stored count keeps growing; the counters below
    /// follow the same pattern with caps of 999, 9999 and 9999999.
    /// </summary>
    public static int GetPlayGame(){
        if (SaveData.GetInt("PlayGame",0) >= 999) {
            return 999;
        }else {
            return SaveData.GetInt("PlayGame",0);
        }
    }
    public static void SetPlayGamePlusOne(){
        SaveData.SetInt("PlayGame",SaveData.GetInt("PlayGame",0)+1);
	}

    public static int GetFinishedPoint(){
        if (SaveData.GetInt("FinishedPoint",0) >= 999) {
            return 999;
        }else {
            return SaveData.GetInt("FinishedPoint",0);
        }
    }
    public static void SetFinishedPointPlusOne(){
        SaveData.SetInt("FinishedPoint",SaveData.GetInt("FinishedPoint",0)+1);
	}

    public static int GetFallPoint(){
        if (SaveData.GetInt("FallPoint",0) >= 9999) {
            return 9999;
        }else {
            return SaveData.GetInt("FallPoint",0);
        }
    }
    public static void SetFallPointPlusOne(){
        SaveData.SetInt("FallPoint",SaveData.GetInt("FallPoint",0)+1);
	}

    public static int GetConcrePoint(){
        if (SaveData.GetInt("ConcrePoint",0) >= 9999999) {
            return 9999999;
        }else {
            return SaveData.GetInt("ConcrePoint",0);
        }
    }
    public static void SetConcrePointPlusOne(){
        SaveData.SetInt("ConcrePoint",SaveData.GetInt("ConcrePoint",0)+1);
	}

    public static int GetRequestAnswerPoint(){
        if (SaveData.GetInt("RequestAnswerPoint",0) >= 999) {
            return 999;
        }else {
            return SaveData.GetInt("RequestAnswerPoint",0);
        }
    }
    public static void SetRequestAnswerPointPlusOne(){
        SaveData.SetInt("RequestAnswerPoint",SaveData.GetInt("RequestAnswerPoint",0)+1);
	}

    /// <summary>
    /// Until a stage has been finished, the record reads 0 and the stage name a fixed placeholder,
    /// whatever is stored.
    /// </summary>
    public static float GetHighHeight(){
        if (GetFinishedPoint() == 0) {
            return 0;
        }else {
            return SaveData.GetFloat("HighHeight",0);
        }
    }
    public static string GetHighHeightStageName(){
        if (GetFinishedPoint() == 0) {
            return "なし";
        }else {
            return SaveData.GetString("HighHeight_StageName",string.Empty);
        }
    }
    public static void SetHighHeight(float height){
        // PlaySuccess increments FinishedPoint first, so the first recorded clear sees 1 and
        // writes its height outright. After that, only a strictly greater height replaces the
        // record, along with the current stage name.
        if (GetFinishedPoint() <= 1) {//2回目以前
            SaveData.SetFloat("HighHeight",height);
            SaveData.SetString("HighHeight_StageName",StageManager.stage_name);
        }else if(height > SaveData.GetFloat("HighHeight",0)){
            SaveData.SetFloat("HighHeight",height);
            SaveData.SetString("HighHeight_StageName",StageManager.stage_name);
        }
	}

    public static int GetHighScore(){
        return SaveData.GetInt("HighScore",0);
    }
    public static string GetHighScoreStageName(){
        if (GetFinishedPoint() == 0) {
            return string.Empty;
        }else {
            return SaveData.GetString("HighScore_StageName",string.Empty);
        }
    }
    /// <summary>
    /// Only a strictly higher score replaces the record and its stage name.
    /// </summary>
    public static void SetHighScore(int score){
        if (score > SaveData.GetInt("HighScore",0)) {
            SaveData.SetInt("HighScore",score);
            SaveData.SetString("HighScore_StageName",StageManager.stage_name);
        }
	}
}
