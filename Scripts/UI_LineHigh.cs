/*
 * Marks the saved best height on the current stage. While the stage counts as cleared, each
 * physics step places the object at the saved score minus 5 and labels it with that height in
 * metres; otherwise the object destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_LineHigh : MonoBehaviour
{
    GameObject text_obj;
    Text text;

    // Start is called before the first frame update
    void Start()
    {
        text_obj = gameObject.transform.Find("Text").gameObject;
        text = text_obj.GetComponent<Text>();
    }

    void FixedUpdate()
    {
        if (SaveDataManager.GetBoolClearStage(StageManager.stage_name))
        {
            // For example, a saved score of 120 puts the object at y 115, and x is kept.
            gameObject.transform.position = new Vector2(gameObject.transform.position.x, SaveDataManager.GetPlayScore(StageManager.stage_name) - 5);
            text.text = StageManager.GetHeightDisplay(SaveDataManager.GetPlayScore(StageManager.stage_name)) + "m";
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
