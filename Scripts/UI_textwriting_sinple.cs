using UnityEngine;

public class UI_textwriting_sinple : MonoBehaviour
{
    public string text_fileprename;
    public string text_filename;
    // Start is called before the first frame update
    void Start()
    {
        // The resource key is prefix plus name joined with no separator.
        gameObject.GetComponent<UnityEngine.UI.Text>().text = PlayManager.GetTextResources(text_fileprename + text_filename);
    }
}
