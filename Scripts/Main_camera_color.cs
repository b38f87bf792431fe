/*
 * At scene start, picks the camera background colour from StageManager.stage_difficulty; "menu"
 * and unrecognised values leave the camera's existing colour.
 */
using UnityEngine;

public class Main_camera_color : MonoBehaviour {
    
	public Color normal_color;
	public Color expart_color;
	public Color super_color;

	//Start
	void Start () {
		switch(StageManager.stage_difficulty){
		case "menu":
			break;
			// practice, easy and normal all use normal_color, and super and special share
			// super_color.
			case "practice":
			case "easy":
				gameObject.GetComponent<Camera>().backgroundColor = normal_color;
				break;
			case "normal":
				gameObject.GetComponent<Camera>().backgroundColor = normal_color;
				break;
			case "expart":
				gameObject.GetComponent<Camera>().backgroundColor = expart_color;
				break;
			case "super":
			case "special":
				gameObject.GetComponent<Camera>().backgroundColor = super_color;
				break;
			default:
				break;
		}
	}
}
