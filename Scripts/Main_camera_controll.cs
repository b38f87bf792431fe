/*
 * Moves the camera toward a target set by SetDistance, easing along `curve` over `time` seconds,
 * and switches the phase to draw once the camera arrives. In the wait phase, FixedUpdate compares
 * the last seen PlayManager.mistake_name with the current one. When the name has changed, it hands
 * retargeting to PlayManager.SetCameraDistance and records the new name. Otherwise it advances the
 * move and checks for arrival.
 */
using UnityEngine;

public class Main_camera_controll : MonoBehaviour
{
    [SerializeField] AnimationCurve curve;
    private Vector3 endPosition;
    private float end_x;//設定はスタートで行う
    private float end_y = 4f;
    private float startTime;
    private Vector3 startPosition;

    private string pre_mistake;
    [SerializeField, Range(0f, 10f)]
    private float time = 1f;

    public Vector3 next_object_position;
    

    // Start is called before the first frame update
    void Start()
    {
        StageManager.camera_object = this.gameObject;
        // The target's x is next_object_position.x minus the CraneObject's local x. For example, a
        // crane at local x 2 gives end_x -2.
        end_x = -this.gameObject.transform.Find("CraneObject").transform.localPosition.x;

    }

    void FixedUpdate()
    {

        // The draw and build phases do nothing, so the camera holds its position until the next
        // wait phase.
        switch (phaseManager.Phase)
        {
            //ゲームの最初とミスってwaitに戻った時
            case "wait":
                
                
                //通常移動
                if (pre_mistake == PlayManager.mistake_name)
                {
                    CameraMoving();
                    SetoffCamera();
                }else
                {
                    PlayManager.SetCameraDistance();
                    pre_mistake = PlayManager.mistake_name;
                }
                

                break;
            case "draw":

                break;
            case "build":


                break;
            default:
                break;
        }
    }

    public void CameraMoving()
    {
        // Progress is the elapsed time divided by time. For example, with time 1 and 0.25 s
        // elapsed, x is 0.25 and the curve value at 0.25 becomes the lerp factor. Vector3.Lerp
        // clamps its factor to 0..1.
        float diff = Time.timeSinceLevelLoad - startTime;

        if(diff > time) 
        {
            transform.position = endPosition;
        }

        var x = diff / time;
        var y = curve.Evaluate(x);
        transform.position = Vector3.Lerp(startPosition, endPosition, x);
        transform.position = Vector3.Lerp(startPosition, endPosition, y);
    }


    public void SetoffCamera()
    {
        // Unity's Vector3 == allows a tiny tolerance, so the phase changes once the eased position
        // reaches endPosition.
        if (this.transform.position == endPosition )
        {
            //カメラの移動が終わったらphaseをdraw変更
            phaseManager.setPhaseDraw();
        }
    }

    //場所の設定
    public void SetDistance(Vector3 position)
    {
        next_object_position = position;
        // z is kept from the current position so only x and y move, and end_y lifts the view 4
        // units above the object.
        endPosition = new Vector3(next_object_position.x + end_x, next_object_position.y + end_y, this.transform.position.z);
        // Resetting both start values restarts the ease from wherever the camera is now, including
        // in the middle of a move.
        startTime = Time.timeSinceLevelLoad;
        startPosition = this.transform.position;
    }

    public Vector3 GetDistance()
    {
        return endPosition;
    }

}
