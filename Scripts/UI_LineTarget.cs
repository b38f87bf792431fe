/*
 * Places the target line, or the halfway line when harf_bool is set, once at start from
 * target_height, using the same −5 world offset as the current-height line.
 */
using UnityEngine;

public class UI_LineTarget : MonoBehaviour
{
    private GameObject text_obj;
    private UnityEngine.UI.Text text;

    public bool harf_bool;

    // Start is called before the first frame update
    void Start()
    {
        text_obj = this.gameObject.transform.Find("Text").gameObject;

        text = text_obj.GetComponent<UnityEngine.UI.Text>();

        if (harf_bool == false)
        {
            // target_height is read only here, so it must be set before this object starts; later
            // changes do not move the line.
            this.gameObject.transform.position = new Vector2(this.gameObject.transform.position.x, StageManager.target_height - 5);


            text.text = "目標" + StageManager.GetHeightDisplay(StageManager.target_height) + "m";
        }
        else
        {
            this.gameObject.transform.position = new Vector2(this.gameObject.transform.position.x, (StageManager.target_height / 2) - 5);


            text.text = "ちょうど半分";
        }
        
    }
}
