/*
 * Fills the stage intro texts from StageManager: stage_moji_num, stage_moji_level, sponsor and
 * description.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayFlameText : MonoBehaviour {
    public Text moji_num_text;
    public Text level_num_text;
    public Text sponsor_string_text;
    public Text description_string_text;

    //Start
    void Start () {
        // Only the object named Canvas_opening registers its parent and the sibling Canvas_fail
        // and Canvas_success in PlayManager's static fields. Those siblings must exist under the
        // same parent, because Transform.Find returns null and the .gameObject access would then
        // throw.
        if(this.gameObject.name == "Canvas_opening")
        {
            PlayManager.fail_UI      = this.gameObject.transform.parent.Find("Canvas_fail").gameObject;
            PlayManager.success_UI   = this.gameObject.transform.parent.Find("Canvas_success").gameObject;
            PlayManager.UI_parent    = this.gameObject.transform.parent.gameObject;
        }
        moji_num_text.text              = StageManager.stage_moji_num.ToString();
        level_num_text.text             = StageManager.stage_moji_level.ToString();
        sponsor_string_text.text        = StageManager.sponsor_name;
        description_string_text.text    = StageManager.stage_description;
    }
}
