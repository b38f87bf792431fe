/*
 * Turns a held press on this tap area into a chain of concrete beads during the draw phase. While
 * this object is selected, SpawnConcrete adds a bead under the pointer each time it has moved far
 * enough. Each bead is parented under one stroke object and welded to the previous bead with a
 * FixedJoint2D. Releasing the press may close the chain into a ring and then resets the stroke,
 * and the build phase also resets it. A stroke holds at most 50 beads, and drawing runs only while
 * StageManager.now_concrete is above 0.
 */
using UnityEngine;

public class tap_area : MonoBehaviour
{
    public GameObject concrete;
    public GameObject concrete_parent;

    private int spawn_count;
    /// <summary>
    /// Bead limit per stroke; spawn_count is reset with each new stroke.
    /// </summary>
    private int spawn_limit = 50;
    /// <summary>
    /// Fraction of the bead radius the pointer must move on either axis before another bead is
    /// placed.
    /// </summary>
    private float concrete_magnification = 0.75f;
    /// <summary>
    /// Distance within which the stroke's end is welded back to its start.
    /// </summary>
    private float concrete_tie_difference = 0.5f;

    private Vector2 concrete_vector_difference;
    private Vector2 pre_point;

    private GameObject first_concrete_parent;
    private GameObject first_concrete;
    private GameObject now_concrete;
    private GameObject pre_concrete;
    AudioSource audioSource;

    // Start is called before the first frame update
    void Start()
    {
        // Uses the prefab collider's radius without any scale: a radius of 0.2 gives a step of
        // 0.15 on each axis.
        concrete_vector_difference = new Vector2(concrete.GetComponent<CircleCollider2D>().radius * concrete_magnification,
            concrete.GetComponent<CircleCollider2D>().radius * concrete_magnification);

        this.audioSource = this.gameObject.GetComponent<AudioSource>();
    }

    void FixedUpdate()
    {
        switch (phaseManager.Phase)
        {
            case "wait":
                break;
            case "draw":
                if (StageManager.now_concrete > 0) { DrawingConcrete(); }
                break;
            case "build":
                SetEndDrawing();
                break;
            default:
                break;
        }
    }

    //コンクリを記述
    private void DrawingConcrete()
    {
        // If some other object is selected, neither branch runs and the current stroke stays open.
        if (TouchManager.selectedGameObject == this.gameObject && spawn_count < spawn_limit)
        {
            SpawnConcrete();
        }
        else if(TouchManager.selectedGameObject == null)
        {
            // A release first tries to close the ring, but only if a stroke actually began.
            if(pre_concrete != null && first_concrete_parent != null) { finishConcrete(); }

            SetEndDrawing();
        }
    }

    //新規コンクリ記述開始
    private void SetEndDrawing()
    {
        first_concrete_parent = null;

        pre_concrete = null;
        spawn_count = 0;
    }

    //生成基準
    private void SpawnConcrete()
    {
        // The stroke parent is created once per stroke, at the first touch point, and named
        // through PlayManager.GetNameNumber.
        if (first_concrete_parent == null)
        {
            first_concrete_parent = Instantiate(concrete_parent, TouchManager.selectedPoint, Quaternion.identity);
            first_concrete_parent.name = PlayManager.GetNameNumber(concrete_parent);
        }
        // A bead is added for the first touch, and after that only when the pointer is at least
        // one step from the last bead on x or y.
        if (pre_concrete == null || checkDifferencePoint(pre_point, TouchManager.selectedPoint)) 
        {
            audioSource.PlayOneShot(audioSource.clip);  //タップコンクリートの音声

            spawn_count += 1;
            now_concrete = Instantiate(concrete, TouchManager.selectedPoint, Quaternion.identity);
            now_concrete.name = PlayManager.GetNameNumber(concrete);
            now_concrete.transform.SetParent(first_concrete_parent.transform);
            // Later beads weld to the previous bead's Rigidbody2D; the first bead's joint is left
            // untouched here, and that bead is remembered for closing the ring.
            if (pre_concrete != null)
            {
                now_concrete.GetComponent<FixedJoint2D>().enabled = true;
                now_concrete.GetComponent<FixedJoint2D>().connectedBody = pre_concrete.GetComponent<Rigidbody2D>();
            }
            else
            {
                first_concrete = now_concrete;
            }
            pre_concrete = now_concrete;
            // pre_point is the last bead's position, the reference for the next step check.
            pre_point = pre_concrete.transform.position;
        }
    }

    //最終地点を始発につなげる
    private void finishConcrete()
    {
        // If the stroke ends within 0.5 of its start, the first bead is welded to the last,
        // forming a closed ring; a stroke of one bead has no ring to close.
        if (pre_concrete != first_concrete && Vector2.Distance(pre_concrete.transform.position, first_concrete.transform.position) < concrete_tie_difference)
        {
            first_concrete.GetComponent<FixedJoint2D>().enabled = true;
            first_concrete.GetComponent<FixedJoint2D>().connectedBody = pre_concrete.GetComponent<Rigidbody2D>();
        }
    }

    //先程の変曲点確認
    private bool checkDifferencePoint(Vector2 pre, Vector2 now)
    {
        // Either axis reaching the step is enough: with a step of 0.15, a move of (0.1, 0.16)
        // passes and (0.1, 0.1) does not.
        if (Mathf.Abs(pre.x - now.x) >= concrete_vector_difference.x || Mathf.Abs(pre.y - now.y) >= concrete_vector_difference.y) { return true; }
        return false;
    }
}
