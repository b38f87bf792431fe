/*
 * Shows the pump as usable (white, "no_display" child hidden) only while the pointer is on
 * "TapArea" during the "draw" phase with concrete left, or while over UI. Otherwise it is greyed
 * out, and a held press on another object plays a refusal sound.
 */
using UnityEngine;

public class pump_display : MonoBehaviour {

    GameObject child;
    SpriteRenderer SR;
    AudioSource audioSource;
    bool enable = false;

    bool on_time = false;
    float time = 0f;
    float timelimit = 0.3f;
	// Use this for initialization
	void Start () {
        // A "no_display" child must exist, or .gameObject throws here.
        child = transform.Find("no_display").gameObject;
        SR = gameObject.GetComponent<SpriteRenderer>();
        audioSource = GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {
        if (TouchManager.enteredGameObject != null)
        {
            if (phaseManager.Phase == "draw" && StageManager.now_concrete > 0 && TouchManager.enteredGameObject.name == "TapArea" && !TouchManager.IsPointerOverUI())
            {
                SetNormalColor();
            }
            else
            {
                SetGrayColor();
                StartFalseSound();
            }
        }
        else if (TouchManager.IsPointerOverUI())
        {
            SetNormalColor();
        }
        else
        {
            SetGrayColor();
        }
	}
    void SetNormalColor()
    {
        child.SetActive(false);
        SR.color = Color.white;
    }
    void SetGrayColor()
    {
        child.SetActive(true);
        SR.color = Color.gray;
    }
    /// <summary>
    /// The first frame of a press plays the clip at once. While the button stays held, it plays
    /// again each time more than 0.3 s has passed, so a 1 s hold plays about four times. Releasing
    /// resets both timers.
    /// </summary>
    void StartFalseSound()
    {
        if (Input.GetMouseButton(0))
        {
            if (on_time == false)
            {
                audioSource.PlayOneShot(audioSource.clip);
                on_time = true;
            }
            time += Time.deltaTime;
            if (time > timelimit)
            {
                audioSource.PlayOneShot(audioSource.clip);
                time = 0f;
            }
        }
        else
        {
            time = 0f;
            on_time = false;
        }
    }
}
