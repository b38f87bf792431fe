/*
 * Shows each stage name typed into stage_name, prefixed by its level from StageManager.GetLevel,
 * and rebuilds only when the string changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class sample_text : MonoBehaviour {
    [Multiline]
    public string stage_name;
    private Text text;
    private string text_;

	void Start () {
        text = this.gameObject.GetComponent<Text>();
	}

	void Update () {
        if (text_ != stage_name) {
            if (stage_name.IndexOf("\n") != -1)
            {
                // Splitting on "\r" and "\n" separately turns a CRLF into an extra empty entry.
                // Multi-line input drops every entry whose level is 0, while single-line input
                // always shows the level, even 0.
                string[] lines = stage_name.Split( new string[]{"\r","\n"}, System.StringSplitOptions.None );
                text.text = string.Empty;
                for (int i = 0; i < lines.Length; i++)
                {
                    Debug.Log(lines[i] + lines[i].Length);
                    if (StageManager.GetLevel(lines[i]) != 0) {
                        text.text += StageManager.GetLevel(lines[i]).ToString() + lines[i];//レベルと名前
                        text.text += "\n";//改行
                    }
                }
                text_ = stage_name;
            }else {
                text.text = StageManager.GetLevel(stage_name).ToString() + stage_name;//レベルと名前
                text_ = stage_name;
            }
        }
	}
}
