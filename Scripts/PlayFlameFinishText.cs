/*
 * Shows the target height once at start and refreshes the current height every frame, both
 * formatted by StageManager.GetHeightDisplay.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayFlameFinishText : MonoBehaviour {
    public Text target_num_text;
    public Text height_num_text;

    //Start
    void Start () {
        target_num_text.text = StageManager.GetHeightDisplay(StageManager.target_height);
    }

    //Update
    void Update () {
        height_num_text.text = StageManager.GetHeightDisplay(StageManager.now_height);
    }
}
