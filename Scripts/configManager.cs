/*
 * Keeps one persistent settings object that holds the AudioMixer. On Start, it applies the saved
 * BGM and SE volumes to the mixer.
 */
using UnityEngine.Audio;
using UnityEngine;

public class configManager : MonoBehaviour {

	[SerializeField]
	public static configManager instance; // configManager のインスタンス
	public AudioMixer audioMixer;

	[SerializeField]
	public bool sample_game;
	void Awake () {
		//もしインスタンスが存在すれば。ゲームオブジェクトを削除
		if (instance != null) {
			Destroy (gameObject); 

			//インスタンスが存在しない場合、自身をインスタンスに登録
		} else if (instance == null) {
			instance = this;
		}

		//シーンが移動してもこのオブジェクトを削除しない
		DontDestroyOnLoad(gameObject);
	}
	// Use this for initialization
	void Start () {

		// Saved volumes of 0 to 1 map linearly to -80 to 0 on the mixer parameters, e.g. 0.5
		// becomes -40. A missing key reads as 1, which gives 0.
		audioMixer.SetFloat ("BGM", Mathf.Lerp (-80f, 0f,PlayerPrefs.GetFloat("volume_BGM", 1f)));
		audioMixer.SetFloat ("SE", Mathf.Lerp (-80f, 0f,PlayerPrefs.GetFloat("volume_SE", 1f)));
	}
}
