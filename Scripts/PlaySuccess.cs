/*
 * Runs the result screen after a stage, judging it cleared when StageManager.now_height reaches
 * target_height. Update advances a shared timer that the step methods read and reset. After 2.5 s
 * the outcome is saved once, then SetSuccess or SetFail runs every frame. On success the counters
 * spin random digits for 2 s, the mode's reward is paid, the real figures replace the digits, and
 * the buttons appear 2 s later. Failure shows the buttons after 2.5 s. Both paths end with
 * Destroy(this).
 */
using UnityEngine;
using UnityEngine.UI;

public class PlaySuccess : MonoBehaviour {
    //オブジェクト用
    private GameObject UI_select_image;
    public Text description_Text;
    public Text start_Test;

    private GameObject retry_object;
    private GameObject tomenu_object;
    private GameObject tweet_object;
    private GameObject tweettogether_object;
    private GameObject screenshot_object;
    private GameObject button_score_object;

    private Text height_Text;
    private Text concrete_Text;
    private Text all_Text;
    private Text all_point_Text;
    private Text money_Text;
    private Text Level_Text;
    private GameObject LevelUp_object;
    private GameObject ScoreUp_object;
    private GameObject message_object;
    public AudioClip sound_open;
    public AudioClip sound_fanfale;
    public AudioClip sound_register;
    public AudioClip sound_good;
    public AudioClip sound_bad;
    private AudioSource soundsource;

    //stage_success用
    private float time;
    /// <summary>
    /// Seconds between the steps of the success sequence; the failure path waits this plus 0.5 s.
    /// </summary>
    private float timelimit = 2f;
    /// <summary>
    /// Delay before the outcome is judged and saved.
    /// </summary>
    private float timelimit_pre = 2.5f;

    /// <summary>
    /// Success step counter: 0 while the digits spin and before payout, 1 after payout until the
    /// buttons appear.
    /// </summary>
    private int count;
    private bool once;

    //Start
    void Start () {
        soundsource = this.gameObject.GetComponent<AudioSource>();

        UI_select_image = this.gameObject.transform.Find("UI_select_image/Flame_parent").gameObject;
        description_Text.text = StageManager.stage_formal_name;
        start_Test.text = StageManager.GetDifficultyDisplay(StageManager.stage_difficulty) + "工事完了";

        money_Text = UI_select_image.transform.Find("image_money/Text").gameObject.GetComponent<Text>();
        Level_Text = UI_select_image.transform.Find("image_level/Level_text").gameObject.GetComponent<Text>();
        LevelUp_object = UI_select_image.transform.Find("LevelUp").gameObject;
        ScoreUp_object = UI_select_image.transform.Find("button_image_score/ScoreUp").gameObject;
        retry_object = UI_select_image.transform.Find("button_image_retry").gameObject;
        tomenu_object = UI_select_image.transform.Find("button_image_tomenu").gameObject;
        tweet_object = UI_select_image.transform.Find("button_image_tweet").gameObject;
        tweettogether_object = UI_select_image.transform.Find("button_image_tweet_together").gameObject;
        screenshot_object = UI_select_image.transform.Find("button_image_screenshot").gameObject;

        button_score_object = UI_select_image.transform.Find("button_image_score").gameObject;
        height_Text = UI_select_image.transform.Find("button_image_score/height_point").gameObject.GetComponent<Text>();
        concrete_Text = UI_select_image.transform.Find("button_image_score/concrete_point").gameObject.GetComponent<Text>();
        all_Text = UI_select_image.transform.Find("button_image_score/all").gameObject.GetComponent<Text>();
        all_point_Text = UI_select_image.transform.Find("button_image_score/all_point").gameObject.GetComponent<Text>();
        message_object = UI_select_image.transform.Find("Log_massage").gameObject;

        soundsource.PlayOneShot(sound_fanfale);

        // Shows the saved level and money before any payout, with money grouped by thousands, e.g.
        // 1234567 as 1,234,567.
        Level_Text.text = SaveDataManager.GetPlayLevel().ToString();
        money_Text.text = SaveDataManager.GetPlayMoney().ToString("#,0");
    }

    //Update
    void Update () {
        // While a tap is held the timer runs five times faster, letting the player skip ahead. The
        // timer stops growing past 1000.
        if (time < 1000f) {
            if (TouchManager.clicked) {
                time += Time.unscaledDeltaTime * 5;
            }else {
                time += Time.unscaledDeltaTime;
            }
        }

        //stageclear
        if (!once && time > timelimit_pre) {
            // The outcome is judged on exactly one frame, so saving happens only once.
            once = true;
            if (StageManager.now_height >= StageManager.target_height) {
                SetPreSuccess();
                // FinishedPoint is incremented before SetHighHeight, which treats a count of 1 or
                // less as the first clear.
                SaveDataManager.SetFinishedPointPlusOne();
                SaveDataManager.SetHighHeight(StageManager.now_height);
                SaveDataManager.SetHighScore(GetAllPoint());
                SaveDataManager.SetPlayAllList();
            }else {
                SetPreFail();
            }
            time = 0;
        }
        if (once) {
            if (StageManager.now_height >= StageManager.target_height) {
                SetSuccess();
            }else {
                SetFail();
            }
        }
    }

    //  サクセス前
    private void SetPreSuccess(){
        soundsource.pitch = 1f;
        soundsource.PlayOneShot(sound_open);
        button_score_object.SetActive(true);

        // The level rises only when the stage's level exceeds the saved one and the mode is not
        // "riquest". For example, saved 4 with stage 6 gives level 6, while saved 6 with stage 6
        // gives nothing.
        if (StageManager.stage_moji_level > SaveDataManager.GetPlayLevel() && StageManager.stage_playmode != "riquest"){
            soundsource.PlayOneShot(sound_fanfale);
            LevelUp_object.SetActive(true);
            SaveDataManager.SetPlayLevel(StageManager.stage_moji_level);
            Level_Text.text = SaveDataManager.GetPlayLevel().ToString();
        }
    }

    //  サクセス後のセット
    private void SetSuccess(){
        // Until payout, each frame writes fresh random digits into the counters as a spinning
        // effect; GetCountRandom(3) yields three digits from 1 to 9.
        if (count == 0){
            money_Text.text = SaveDataManager.GetCountRandom(7);
            height_Text.text = SaveDataManager.GetCountRandom(3) + "," + SaveDataManager.GetCountRandom(3) + "m";
            concrete_Text.text = SaveDataManager.GetCountRandom(3) + "ヶ×" + GetConcreteBonus() + "=" + SaveDataManager.GetCountRandom(5);
            all_point_Text.text = SaveDataManager.GetCountRandom(6);
        }

        // Payout happens once, 2 s after judging, or sooner while a tap is held.
        if (time > timelimit && count == 0) {
            time = 0;
            soundsource.PlayOneShot(sound_register);

            // Modes other than standard, random and riquest pay nothing but still show the real
            // figures.
            if (StageManager.stage_playmode == "standard"){
                SetStandardSuccess();
            }else if (StageManager.stage_playmode == "random"){
                SetRandomSuccess();
            }else if (StageManager.stage_playmode == "riquest"){
                SetRiquestSuccess();
                SaveDataManager.SetRequestAnswerPointPlusOne();
            }

            // The real values replace the random digits. Height shows four decimals, e.g. 1.23456
            // as 1.2346m.
            money_Text.text = SaveDataManager.GetPlayMoney().ToString("#,0");
            height_Text.text = StageManager.now_height.ToString("N4")+"m";
            // The concrete line reads count, bonus and product; e.g. count 3 with bonus 10 shows
            // 3, 10 and 30.
            concrete_Text.text = StageManager.now_concrete + "ヶ×" + GetConcreteBonus() + "=" + (StageManager.now_concrete * GetConcreteBonus());

            count++;
        }

        if (time > timelimit && count == 1) {
            time = 0;
            soundsource.PlayOneShot(sound_open);
            retry_object.SetActive(true);
            tomenu_object.SetActive(true);
            tweet_object.SetActive(true);
            tweettogether_object.SetActive(true);
            screenshot_object.SetActive(true);
            // Removing this component ends the sequence while the activated buttons stay visible.
            Destroy(this);
        }
    }

    /// <summary>
    /// Standard mode pays the full total for a first clear (SP) or a new record (A), and half
    /// otherwise (B). The clear check must run before SetHighScoreUI, which saves the score and so
    /// marks the stage cleared.
    /// </summary>
    private void SetStandardSuccess(){
        if (!SaveDataManager.GetBoolClearStage(StageManager.stage_name)) {//SP
            SetHighScoreUI();
            SaveDataManager.SetPlayMoney(GetAllPoint());
            all_point_Text.text = GetAllPoint().ToString();
        }else if(SaveDataManager.GetBoolScore(StageManager.stage_name, StageManager.now_height)) {//A
            SetHighScoreUI();
            SaveDataManager.SetPlayMoney(GetAllPoint());
            all_Text.text = PlayManager.GetTextResources("Text/standard_success_bonus");
            all_point_Text.text = GetAllPoint().ToString();
        }else if (!SaveDataManager.GetBoolScore(StageManager.stage_name, StageManager.now_height)) {//B
            soundsource.PlayOneShot(sound_good);               
            SaveDataManager.SetPlayMoney(GetDiscountPoint());
            all_Text.text = PlayManager.GetTextResources("Text/standard_success");
            all_point_Text.text = GetDiscountPoint().ToString();
        }
    }
    /// <summary>
    /// Random mode pays 70% of the total for a first clear or a new record, and half otherwise.
    /// </summary>
    private void SetRandomSuccess(){
        if (!SaveDataManager.GetBoolClearStage(StageManager.stage_name)) {//SP
            SetHighScoreUI();
            all_Text.text = PlayManager.GetTextResources("Text/randam_success");
            SaveDataManager.SetPlayMoney(GetDiscount30Point());
            all_point_Text.text = GetDiscount30Point().ToString();
        }else if(SaveDataManager.GetBoolScore(StageManager.stage_name, StageManager.now_height)) {//A
            SetHighScoreUI();
            all_Text.text = PlayManager.GetTextResources("Text/randam_success_bonus");
            SaveDataManager.SetPlayMoney(GetDiscount30Point());
            all_point_Text.text = GetDiscount30Point().ToString();
        }else if (!SaveDataManager.GetBoolScore(StageManager.stage_name, StageManager.now_height)) {//B
            soundsource.PlayOneShot(sound_good);
            all_Text.text = PlayManager.GetTextResources("Text/randam_success_again");
            SaveDataManager.SetPlayMoney(GetDiscountPoint());
            all_point_Text.text = GetDiscountPoint().ToString();
        }
    }
    /// <summary>
    /// Riquest mode pays half the total in every branch; only the sound, the score save and the
    /// ScoreUp marker differ.
    /// </summary>
    private void SetRiquestSuccess(){
        if (!SaveDataManager.GetBoolClearStage(StageManager.stage_name)) {//SP
            SetHighScoreUI();
            all_Text.text = PlayManager.GetTextResources("Text/riquest_success");
            SaveDataManager.SetPlayMoney(GetDiscountPoint());
            all_point_Text.text = GetDiscountPoint().ToString();
        }else if(SaveDataManager.GetBoolScore(StageManager.stage_name, StageManager.now_height)) {//A
            SetHighScoreUI();
            all_Text.text = PlayManager.GetTextResources("Text/riquest_success");
            SaveDataManager.SetPlayMoney(GetDiscountPoint());
            all_point_Text.text = GetDiscountPoint().ToString();
        }else if (!SaveDataManager.GetBoolScore(StageManager.stage_name, StageManager.now_height)) {//B
            soundsource.PlayOneShot(sound_good);
            all_Text.text = PlayManager.GetTextResources("Text/riquest_success");
            SaveDataManager.SetPlayMoney(GetDiscountPoint());
            all_point_Text.text = GetDiscountPoint().ToString();
        }
    }
    private void SetRequestSuccess(){
        soundsource.PlayOneShot(sound_fanfale);
        ScoreUp_object.SetActive(true);
        SaveDataManager.SetPlayScore(StageManager.stage_name, StageManager.now_height);
    }
    /// <summary>
    /// Plays the fanfare, shows the ScoreUp marker and saves now_height as this stage's score,
    /// which also lists the stage as cleared.
    /// </summary>
    private void SetHighScoreUI(){
        soundsource.PlayOneShot(sound_fanfale);
        ScoreUp_object.SetActive(true);
        SaveDataManager.SetPlayScore(StageManager.stage_name, StageManager.now_height);
    }

    //  失敗
    private void SetPreFail(){
        // Plays the failure sound and shows the message; the failure path writes no save data.
        soundsource.PlayOneShot(sound_bad);
        message_object.SetActive(true);
    }
    private void SetFail(){
        // count stays 0 on this path, so the buttons appear 2.5 s after judging.
        if (time > timelimit + 0.5f && count == 0) {
            soundsource.PlayOneShot(sound_open);
            retry_object.SetActive(true);
            tomenu_object.SetActive(true);
            tweet_object.SetActive(true);
            tweettogether_object.SetActive(true);
            screenshot_object.SetActive(true);

            Destroy(this);
        }
    }

    /// <summary>
    /// Total points are height times 10000, rounded, plus concrete count times the difficulty's
    /// bonus; e.g. height 1.2345, count 3 and bonus 10 give 12345 + 30 = 12375.
    /// </summary>
    private int GetAllPoint(){
        return Mathf.RoundToInt(StageManager.now_height * 10000) + StageManager.now_concrete * StageManager.concrete_bonus_list[StageManager.GetDifficultyNow()];
    }
    /// <summary>
    /// Half the total with integer division, e.g. 12375 gives 6187.
    /// </summary>
    private int GetDiscountPoint(){
        return ((Mathf.RoundToInt(StageManager.now_height * 10000) + StageManager.now_concrete * StageManager.concrete_bonus_list[StageManager.GetDifficultyNow()])/2);
    }
    /// <summary>
    /// 70% of the total, multiplied before dividing so integer division truncates once: 12375 × 7 =
    /// 86625, then / 10 = 8662.
    /// </summary>
    private int GetDiscount30Point(){
        return ((Mathf.RoundToInt(StageManager.now_height * 10000) + StageManager.now_concrete * StageManager.concrete_bonus_list[StageManager.GetDifficultyNow()])*7/10);
    }
    private int GetConcreteBonus(){
        return StageManager.concrete_bonus_list[StageManager.GetDifficultyNow()];
    }
}
