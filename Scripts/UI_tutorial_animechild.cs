/*
 * Drives hint animations for the standard-mode practice stage and destroys itself in any other
 * mode or difficulty. Start collects the direct children as the hint objects. In the "start" and
 * "draw" phases, once 1.5 seconds have passed, it either shows child 0 and enables the GO button
 * or shows child 1 and disables it, depending on how far StageManager.now_concrete has fallen.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_tutorial_animechild : MonoBehaviour
{
    float time;
    GameObject[] object_anime;
    [SerializeField]
    Button GO_Button;
    [SerializeField]
    Image GO_Button_image;

    float timelimit = 1.5f;
    int concre_limit = 20;
    int concre_point = 115;
    int concre_start = 150;
    // Start is called before the first frame update
    void Start()
    {
        if(StageManager.stage_playmode != "standard" || StageManager.stage_difficulty != "practice")
        {
            Destroy(this.gameObject);
        }

        object_anime = new GameObject[this.gameObject.transform.childCount];

        int int_i = 0;
        foreach (Transform t in this.transform)
        {
            object_anime[int_i] = t.gameObject;
            int_i++;
        }
    }

    // Update is called once per frame
    void Update()
    {
        switch (phaseManager.Phase)
        {
            case "wait":
                time = 0;
                break;
            case "start":
                // "wait" zeroes time, so this branch runs on the first frame of each phase and
                // records the concrete value the drop is measured from.
                if(time == 0)
                {
                    concre_start = StageManager.now_concrete;
                    StopGoButton();
                }
                time += Time.deltaTime;
                // A frame with no elapsed time, as when the time scale is zero, hides all hints.
                if (Time.deltaTime == 0)
                {
                    StopAnimation();
                }
                else
                {
                    StartAnimation();
                }
                break;
            case "draw":
                if (time == 0)
                {
                    concre_start = StageManager.now_concrete;
                    StopGoButton();
                }
                time += Time.deltaTime;
                if (Time.deltaTime == 0)
                {
                    StopAnimation();
                }
                else
                {
                    StartAnimation();
                }
                break;
            case "build":
                StopAnimation();
                break;
            default:
                break;
        }
    }

    private void StopAnimation()
    {
        for (int int_i = 0; int_i < object_anime.Length; int_i++)
        {
            object_anime[int_i].SetActive(false);
        }
    }

    /// <summary>
    /// アニメーション一覧を始めます
    /// </summary>
    private void StartAnimation()
    {
        if (time > timelimit)
        {
            for (int int_i = 0; int_i < object_anime.Length; int_i++)
            {
                // Example: with concre_start at 150 and parts_number at 3, integer division gives
                // 20 / 4 = 5, so child 0 appears once concrete falls below 145. It also appears
                // below 115 regardless of the start value, and at once when parts_number is 0.
                if (PlayManager.parts_number == 0 
                    || StageManager.now_concrete < (concre_start - (concre_limit / (PlayManager.parts_number + 1))) 
                    || StageManager.now_concrete < concre_point)
                {
                    if (int_i == 0)
                    {
                        object_anime[int_i].SetActive(true);
                        StartGoButton();
                    }
                    else
                    {
                        object_anime[int_i].SetActive(false);
                    }
                }
                else
                {
                    if (int_i == 1)
                    {
                        object_anime[int_i].SetActive(true);
                    }
                    else
                    {
                        object_anime[int_i].SetActive(false);
                        // Runs for every child other than index 1, keeping GO disabled while the
                        // hint at index 1 is shown.
                        StopGoButton();
                    }
                }
            }
        }
        else
        {
            // No hint shows until 1.5 seconds of the phase have passed.
            StopAnimation();
        }
    }

    private void StopGoButton()
    {
        GO_Button.interactable = false;
        GO_Button_image.color = Color.gray;
    }

    private void StartGoButton()
    {
        GO_Button.interactable = true;
        GO_Button_image.color = Color.white;
    }
}
