using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns on the Animator only after the tutorial has been cleared; otherwise it stays as set in the
/// scene.
/// </summary>
public class UI_display_tutorial_cleared : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        if (SaveDataManager.GetTutorialCleared())
        {
            gameObject.GetComponent<Animator>().enabled = true;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
