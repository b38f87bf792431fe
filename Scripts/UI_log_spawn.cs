/*
 * Shows stacked popup messages. SetNekoIn spawns a prefab from Log_image into the slot after the
 * last one, and FixedUpdate slides popups toward their slots, ages them and destroys each after 3
 * seconds. Log_array and Log_array_timelimit gain and lose entries together, while Log_array_pos
 * and startTime are trimmed from the end. Start publishes this object as
 * StageManager.Log_spawner_object so other scripts can reach it.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_log_spawn : MonoBehaviour
{
    public GameObject[] Log_image;

    public List<GameObject> Log_array = new List<GameObject>();
    public List<float> Log_array_timelimit = new List<float>();
    public List<Vector3> Log_array_pos = new List<Vector3>();

    /// <summary>
    /// Lifetime of a popup in seconds, compared with the summed Time.deltaTime, which inside
    /// FixedUpdate is the fixed step.
    /// </summary>
    private float timelimit = 3f;

    [SerializeField]
    private AnimationCurve curve;

    /// <summary>
    /// Length of a slide in seconds; LogMoving divides the elapsed time by it.
    /// </summary>
    [SerializeField, Range(0.0f, 20.0f)]
    private float time = 15f;

    private Vector3 endPosition;

    private bool spawn_now;

    List<float> startTime = new List<float>();  //ライン上昇時に低速現象が発生、コスト削減のためエディタ上で対応中
    private Vector3 startPosition;
    // Start is called before the first frame update
    void Start()
    {
        StageManager.Log_spawner_object = this.gameObject;
    }

    void FixedUpdate()
    {
        // Skipped while SetNekoIn is in the middle of a spawn.
        if (spawn_now == false)
        {
            for (int num = 0; num < Log_array.Count; num++)
            {
                // Sliding runs only while two or more slots are recorded.
                if (Log_array_pos.Count > 1)
                {
                    if (Log_array[num].transform.localPosition != Log_array_pos[num])
                    {
                        LogMoving(Log_array[num], Log_array_pos[num], num);
                    }
                }
            }
            // Slots and slide timers past the shown popups are dropped, so a new popup takes the
            // slot after the last one shown.
            for (int num = Log_array_pos.Count - 1; num >= 0; num--)
            {
                if (Log_array.Count <= num)
                {
                    Log_array_pos.RemoveAt(num);
                    startTime.RemoveAt(num);
                }
            }
            for (int num = 0; num < Log_array.Count; num++)
            {
                Log_array_timelimit[num] += Time.deltaTime;

                if (Log_array_timelimit[num] > timelimit)
                {
                    // After a removal, later popups shift down one index, so each now targets the
                    // slot of the one before it and slides there; num-- keeps the loop on the
                    // shifted entry.
                    GameObject destroy_obj = Log_array[num];
                    Log_array.RemoveAt(num);
                    Log_array_timelimit.RemoveAt(num);
                    Destroy(destroy_obj);
                    num--;

                    // Every remaining slide restarts from now, so the shifted popups begin moving
                    // together.
                    for (int loop_num = 0; loop_num < Log_array.Count; loop_num++)
                    {
                        startTime[loop_num] = Time.timeSinceLevelLoad;
                    }
                }
            }
        }
    }

    public void SetNekoIn(int num)
    {
        spawn_now = true;

        GameObject log_image_obj = Instantiate(Log_image[num]);
        log_image_obj.transform.SetParent(this.gameObject.transform, false);

        // Each new popup sits one more template step further than the last shown: the third at
        // three times the template's y.
        log_image_obj.transform.localPosition = new Vector3(log_image_obj.transform.localPosition.x, log_image_obj.transform.localPosition.y * (Log_array_pos.Count + 1), 0);

        Log_array.Add(log_image_obj);
        Log_array_timelimit.Add(0f);
        // The spawn position is recorded as the popup's slot, and its slide clock starts now.
        Log_array_pos.Add(log_image_obj.transform.localPosition);
        startTime.Add(Time.timeSinceLevelLoad);

        spawn_now = false;
    }

    public void LogMoving(GameObject log, Vector3 end_pos, int num)
    {
        // ratio grows from 0 to 1 over time seconds: with time 15, 3 seconds in gives 0.2. Each
        // call lerps from the current position, first by ratio and then by the curve's value at
        // ratio, so the gap closes a fraction at a time.
        float timer = Time.timeSinceLevelLoad - startTime[num];
        if (timer > time)
        {
            log.transform.localPosition = end_pos;
        }

        float ratio = timer / time;
        float curveRatio = curve.Evaluate(ratio);

        log.transform.localPosition = Vector3.Lerp(log.transform.localPosition, end_pos, ratio);
        log.transform.localPosition = Vector3.Lerp(log.transform.localPosition, end_pos, curveRatio);
    }
}
