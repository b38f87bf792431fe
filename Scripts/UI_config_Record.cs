/*
 * Fills the record screen once at start with totals read from SaveDataManager, plus the best
 * height and best score with their stage names.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_config_Record : MonoBehaviour
{
    public UnityEngine.UI.Text Des_text;
    public UnityEngine.UI.Text FinishedGameText_score;
    public UnityEngine.UI.Text FinishedPointText_point;
    public UnityEngine.UI.Text FallPointText_point;
    public UnityEngine.UI.Text ConcrePointText_point;
    public UnityEngine.UI.Text RequestAnswerPointText_point;
    public UnityEngine.UI.Text HighHeightText_point;
    public UnityEngine.UI.Text HighHeightText_stagename;
    public UnityEngine.UI.Text HighScoreText_point;
    public UnityEngine.UI.Text HighScoreText_stagename;

    // Start is called before the first frame update
    void Start()
    {
        Des_text.text = PlayManager.GetTextResources("Text/UI_menu_text/UI_config_record");
        // "#,0" drops decimals and groups thousands, so 12345 shows "12,345" with the culture's
        // separator.
        FinishedGameText_score.text = SaveDataManager.GetPlayGame().ToString("#,0") + "回";
        FinishedPointText_point.text = SaveDataManager.GetFinishedPoint().ToString("#,0") + "ヶ所";
        FallPointText_point.text = SaveDataManager.GetFallPoint().ToString("#,0") + "回";
        ConcrePointText_point.text = SaveDataManager.GetConcrePoint().ToString("#,0") + "粒";
        RequestAnswerPointText_point.text = SaveDataManager.GetRequestAnswerPoint().ToString("#,0") + "回";


        //最大記録表示
        if(SaveDataManager.GetHighHeight() <= 1)
        {
            // A best height of 1 or less counts as no record: the stage-name field shows "0m" and
            // the value field is emptied.
            HighHeightText_stagename.text = "0m";
            HighHeightText_point.text = string.Empty;
        }
        else
        {
            HighHeightText_stagename.text = SaveDataManager.GetHighHeightStageName();
            // Heights show four decimals, so 12.5 gives "12.5000m".
            HighHeightText_point.text = SaveDataManager.GetHighHeight().ToString("N4") + "m";
        }

        if (SaveDataManager.GetHighScore() <= 1)
        {
            // Scores follow the same rule, with "0pt" as the placeholder.
            HighScoreText_stagename.text = "0pt";
            HighScoreText_point.text = string.Empty;
        }
        else
        {
            HighScoreText_stagename.text = SaveDataManager.GetHighScoreStageName();
            HighScoreText_point.text = SaveDataManager.GetHighScore().ToString("#,0") + "pt";
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
