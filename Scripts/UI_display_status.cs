using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the saved level and money once when the object starts; later changes to either value are
/// not reflected here.
/// </summary>
public class UI_display_status : MonoBehaviour
{
    Text Level_text;
    Text Money_text;

    // Start is called before the first frame update
    void Start()
    {
        Level_text = gameObject.transform.Find("image_level/Level_text").gameObject.GetComponent<Text>();
        Money_text = gameObject.transform.Find("image_money/Text").gameObject.GetComponent<Text>();
        Level_text.text = SaveDataManager.GetPlayLevel().ToString();
        Money_text.text = SaveDataManager.GetPlayMoney().ToString();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
