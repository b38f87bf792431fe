/*
 * Moves a marker line to the current tower height each physics step. It shows how far that height
 * is from the good height, with the text and tint chosen by StageManager's good-height values.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_LineNow : MonoBehaviour
{
    private UnityEngine.UI.Text text;
    private UnityEngine.UI.Text good_text;
    private UnityEngine.UI.Image image_object;

    public Color[] text_color_types;
    // Start is called before the first frame update
    void Start()
    {
        text = this.gameObject.transform.Find("Text").GetComponent<UnityEngine.UI.Text>();
        good_text = this.gameObject.transform.Find("good_Text").GetComponent<UnityEngine.UI.Text>();

        image_object = this.GetComponent<UnityEngine.UI.Image>();
    }

    void FixedUpdate()
    {
        // Height maps to world y with a −5 offset, the same offset the target line uses.
        this.gameObject.transform.position = new Vector2(this.gameObject.transform.position.x, StageManager.now_height - 5);
        good_text.text = StageManager.GetGoodHeightString();

        // Values above −0.005 get a leading "+", so 0.3 shows "+0.30m" while −0.25 shows "-0.25m"
        // with its own sign.
        if(StageManager.GetGoodHeight() <= -0.005f)
        {
            text.text = StageManager.GetGoodHeight().ToString("N2") + "m";
        }
        else
        {
            text.text = "+" + StageManager.GetGoodHeight().ToString("N2") + "m";
        }

        // GetGoodHeightNumber indexes text_color_types, so the array must cover every index it
        // returns.
        text.color = text_color_types[StageManager.GetGoodHeightNumber()];
        good_text.color = text_color_types[StageManager.GetGoodHeightNumber()];
        image_object.color = text_color_types[StageManager.GetGoodHeightNumber()];
    }
}
