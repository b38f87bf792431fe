/*
 * Mirrors StageManager's selected stage into four labels every frame: name length, the level from
 * StageManager.GetLevel, sponsor and description. The back-button handler picks a phaseManager
 * message from the play mode. For standard and random modes it also uses the difficulty string.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_display_menu_toStage : MonoBehaviour {
    [SerializeField]
    Text stage_description_text;

    [SerializeField]
    Text sponsor_name_text;

    [SerializeField]
    Text stage_moji_num_text;

    [SerializeField]
    Text stage_moji_level_text;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The count shown is the character length of stage_name, not a field from the stage data.
        stage_moji_num_text.text = StageManager.stage_name.Length.ToString();
        stage_moji_level_text.text = StageManager.GetLevel(StageManager.stage_name).ToString();
        sponsor_name_text.text = StageManager.sponsor_name;
        stage_description_text.text = StageManager.stage_description;
    }

    public void SetBackButtonMessage()
    {
        switch(StageManager.stage_playmode)
        {
            case "standard":

            //標準のステージ毎に違うやつを一気に持ってくる
            switch(StageManager.stage_difficulty)
            {
            case "practice":
                phaseManager.SetStringResource("UI_standard_tutorial");
                break;
            case "easy":
                phaseManager.SetStringResource("UI_standard_easy");
                break;
            case "normal":
                phaseManager.SetStringResource("UI_standard_normal");
                break;
            case "expart":
                phaseManager.SetStringResource("UI_standard_expart");
                break;
            case "super":
                phaseManager.SetStringResource("UI_standard_super");
                break;
            // Any other difficulty string, including the empty string the SetStageInfo methods
            // store, gets the easy message.
            default:
                phaseManager.SetStringResource("UI_standard_easy");
                break;
            }

            break;

            case "random":
            //標準のステージ毎に違うやつを一気に持ってくる
            switch(StageManager.stage_difficulty)
            {
            case "easy":
                phaseManager.SetStringResource("UI_random_easy");
                break;
            case "normal":
                phaseManager.SetStringResource("UI_random_normal");
                break;
            case "expart":
                phaseManager.SetStringResource("UI_random_expart");
                break;
            case "super":
                phaseManager.SetStringResource("UI_random_super");
                break;
            default:
                phaseManager.SetStringResource("UI_random_easy");
                break;
            }
            break;

            // riquest matches the play mode that the all-list menu stores.
            case "riquest":
            phaseManager.SetStringResource("UI_request_pass");
            break;

            // An unknown play mode posts UI_standard_select.
            default:
            phaseManager.SetStringResource("UI_standard_select");
            break;
        }
    }
}
