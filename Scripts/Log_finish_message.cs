/*
 * When it starts, shows one randomly chosen ';'-separated line from a Resources text asset in a
 * child Text element.
 */
using UnityEngine;
using UnityEngine.UI;


public class Log_finish_message : MonoBehaviour {

    Text fail_text;

	string[] str_array;

	// Use this for initialization
	void Start () {
		fail_text = gameObject.transform.Find ("Log_finish_message/Text").gameObject.GetComponent<Text> ();
		TextAsset fail_asset = Resources.Load("Text/" + "finish_fail") as TextAsset;
		// A trailing ';' leaves an empty last entry, which can also be picked.
		str_array = fail_asset.text.Split (';');
		fail_text.text = str_array [Random.Range (0, str_array.Length)];

	}
	

}
