/*
 * Frames the tower in this orthographic camera, sized to the larger of the current and target
 * heights, and registers the camera in StageManager.sub_camera_object.
 */
using UnityEngine;

public class SubCamera : MonoBehaviour {
    private Camera subcamera;
    private float subcamera_pos_Y;
    private float subcamera_size;

    private float minus_Y = 5;
    private float plus_size = 1;

	//Start
	void Start () {
        //カメラ情報読み取り　スクリーンサイズ相当
        subcamera = this.gameObject.GetComponent<Camera>();
        subcamera_pos_Y = subcamera.transform.position.y;
        subcamera_size = subcamera.orthographicSize;

        StageManager.sub_camera_object = this.gameObject;
	}
	
	//Update
	void Update () {
        //現在高さのほうが大きいならば現在高さで更新
        if (GetDefHeight() > GetDefTargetHeight()) {
            // While parts_number is 0, the camera is left unchanged even when the current height
            // is the larger.
            if (PlayManager.parts_number != 0) {
                this.gameObject.transform.position = new Vector3 ( 0 , GetDefHeight() + subcamera_pos_Y , -10f );
                subcamera.orthographicSize = GetDefHeight();
            }

        }else {//目指すほうが大きいならば目指す高さで更新
            // The orthographic size is half the height plus 1, and the centre sits that far above
            // the start y, so the view's bottom stays at the start y. For example, target 10 gives
            // size 6 and a view from start y to start y + 12.
            this.gameObject.transform.position = new Vector3 ( 0 , GetDefTargetHeight() + subcamera_pos_Y , -10f );
            subcamera.orthographicSize = GetDefTargetHeight();
        }
    }

    //現在の高さ
    private float GetDefHeight(){
        return StageManager.now_height / 2 + plus_size;
    }

    //目指す高さ
    private float GetDefTargetHeight(){
        return StageManager.target_height / 2 + plus_size;
    }
}
