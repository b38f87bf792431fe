/*
 * Keeps the password field in line with the current stage. It copies StageManager's stage name,
 * sponsor and description, fills the field from PlayManager.GetPassword and sets
 * PlayManager.form_name. Update repeats this whenever any of the three values changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_request_message : MonoBehaviour
{
    // テキスト
    InputField password_text;

    // テキスト文章
    string stage_name_;
    string sponsor_name_;
    string stage_description_;

    // Start is called before the first frame update
    void Start()
    {
        password_text = gameObject.transform.Find("button_image_select/PasswordInputField").gameObject.GetComponent<InputField>();
        stage_name_ = StageManager.stage_name;
        sponsor_name_ = StageManager.sponsor_name;
        stage_description_ = StageManager.stage_description;
        // 表示内容決定
        password_text.text = PlayManager.GetPassword();
        PlayManager.form_name = stage_name_;
    }

    // Update is called once per frame
    void Update()
    {
        // Comparing cached copies means GetPassword runs only on a change, for example after
        // UI_Request_form or UI_Request_input writes a new request stage.
        if (stage_name_ != StageManager.stage_name || sponsor_name_ != StageManager.sponsor_name || stage_description_ != StageManager.stage_description)
        {
            stage_name_ = StageManager.stage_name;
            sponsor_name_ = StageManager.sponsor_name;
            stage_description_ = StageManager.stage_description;
            // 表示内容決定
            password_text.text = PlayManager.GetPassword();
            PlayManager.form_name = stage_name_;
        }
    }
}
