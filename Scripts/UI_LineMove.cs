/*
 * Keeps a child text at a fixed horizontal offset from the camera by adding the camera's x to the
 * text's starting x every physics step, leaving y as it is.
 */
using UnityEngine;

public class UI_LineMove : MonoBehaviour
{
    private float pos_X;

    public string Text_other;
    private GameObject text_obj;
    // Start is called before the first frame update
    void Start()
    {
        // Text_other names the child to follow; when it is null, the child "Text" is used.
        if(Text_other != null)
        {
            text_obj = this.gameObject.transform.Find(Text_other).gameObject;
        }
        else
        {
            text_obj = this.gameObject.transform.Find("Text").gameObject;
        }

        pos_X = text_obj.transform.position.x;
    }

    void FixedUpdate()
    {
        text_obj.transform.position = new Vector2(pos_X + StageManager.camera_object.transform.position.x, text_obj.transform.position.y);
    }
}
