/*
 * Shows the sibling SubCamera while the pause frame is active in the hierarchy, and hides it only
 * when StageManager.UI_name is null.
 */
using UnityEngine;

public class PlaySubCamera : MonoBehaviour {
    //オブジェクト用
    private GameObject subcamera;

    private GameObject UI_image_pouse;
    private GameObject UI_image_clear;
    private GameObject UI_image_fail;

    private float UI_image_scale_x = 800;

    //Start
    void Start () {
        subcamera = this.gameObject.transform.parent.Find("SubCamera").gameObject;
        UI_image_pouse = this.gameObject.transform.Find("UI_select_image/Flame_parent/flame").gameObject;
    }

    //Update
    void Update () {
        // If the frame is hidden but UI_name is set, the sub camera keeps whatever state it
        // already had.
        if (UI_image_pouse.activeInHierarchy) {
            subcamera.SetActive(true);
        }else if(StageManager.UI_name == null){
            subcamera.SetActive(false);
        }
    }
}
