using UnityEngine;

public class MouseSynchronize : MonoBehaviour
{
	Vector3 position;
	Vector3 screenToWorldPointPosition;

    // Start is called before the first frame update
    void Start()
    {
        // The system cursor is hidden and this object is drawn in its place.
        Cursor.visible = false;
    }

    // Update is called once per frame
    void Update()
    {
    	position = Input.mousePosition;
    	// ScreenToWorldPoint needs a depth; 10 puts the point 10 units in front of the camera.
    	position.z = 10;
    	screenToWorldPointPosition = Camera.main.ScreenToWorldPoint(position);
        // The small offset aligns the sprite's tip with the pointer.
        this.gameObject.transform.position = new Vector3(screenToWorldPointPosition.x + 0.31f, screenToWorldPointPosition.y - 0.4f, screenToWorldPointPosition.z);

    }
}
