/*
 * At difficulty 3 or higher, replaces the child Text once at start with the resource named by the
 * prefix and file name fields joined. Lower difficulties keep the text set in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Play_message_high_change : MonoBehaviour
{
    public string text_fileprename;
    public string text_filename;

    // Start is called before the first frame update
    void Start()
    {
        if (StageManager.GetDifficultyNow() >= 3)
        {
            transform.Find("Text").GetComponent<Text>().text = PlayManager.GetTextResources(text_fileprename + text_filename);
        }
    }
}
