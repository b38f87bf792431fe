/*
 * At start, builds a ladder of line_num + 1 height lines from a template, labelled 10.00m, 20.00m
 * and so on.
 */
using UnityEngine;

public class UI_LineSpawn : MonoBehaviour
{
    public GameObject UI_line;
    public int line_num;
    private float line_y;
    private GameObject obj;

    // Start is called before the first frame update
    void Start()
    {
        for (int num = 0; num <= line_num; num++)
        {
            obj = Instantiate(UI_line);
            obj.transform.SetParent(this.gameObject.transform);
            obj.transform.localScale = UI_line.transform.localScale;
            // Each copy sits at an odd multiple of the template's y: 1, 3 and 5 times it for num
            // 0, 1 and 2.
            obj.transform.localPosition = new Vector3(UI_line.transform.localPosition.x, UI_line.transform.localPosition.y + UI_line.transform.localPosition.y * num * 2, UI_line.transform.localPosition.z);

            UnityEngine.UI.Text line_text = obj.transform.Find("Text").gameObject.GetComponent<UnityEngine.UI.Text>();

            // "0.00m" is appended to num + 1, so num 0 gives "10.00m".
            line_text.text = (num + 1).ToString() + "0.00m";
        }
    }
}
