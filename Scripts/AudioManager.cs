/*
 * Keeps a single music player alive across scene loads and lets other code choose, mute or resume
 * its background track through static methods. Awake registers the first instance and destroys
 * later copies. Start stores the AudioSource on the same object in a static field, so the static
 * methods work only after Start has run.
 */
using UnityEngine;
using UnityEngine.Audio;

public class AudioManager : MonoBehaviour {
	public static AudioManager instance; // AudioManager のインスタンス
	public static AudioMixer audioMixer;
	static AudioSource audiosource = null;

	public AudioClip menu_BGM;

	public AudioClip easy_BGM;

	public AudioClip normal_BGM;

	public AudioClip expart_BGM;

	public AudioClip super_BGM;

	public AudioClip special_BGM;

	string stagename_;
	void Awake () {

		if (instance != null) {
			Destroy (gameObject); 
		} else if (instance == null) {
			instance = this;
		}

		DontDestroyOnLoad(gameObject);
	}
	// Use this for initialization
	void Start () {

		audiosource = gameObject.GetComponent<AudioSource> ();
	}

	public static void SetMuteBGM(){
		// The clip is stopped by disabling the AudioSource component rather than pausing it, and
		// SetStartBGM enables it again.
		audiosource.enabled = false;
	}

	public static void SetStartBGM(){
		audiosource.enabled = true;
	}

	/// <summary>
	/// Maps a stage key to one of the inspector clips. "practice" reuses easy_BGM, and "menu" or
	/// any unknown key uses menu_BGM. Only the clip is assigned here; nothing calls Play.
	/// </summary>
	public static void SetChangeBGM(string stage_difficulty){

		switch (stage_difficulty) {

		case "menu":

			audiosource.clip = instance.menu_BGM;
			break;

		case "practice":

			audiosource.clip = instance.easy_BGM;
			break;

		case "easy":

			audiosource.clip = instance.easy_BGM;
			break;

		case "normal":

			audiosource.clip = instance.normal_BGM;
			break;

		case "expart":

			audiosource.clip = instance.expart_BGM;	
			break;

		case "super":

			audiosource.clip = instance.super_BGM;
			break;

		case "special":

			audiosource.clip = instance.special_BGM;
			break;

		default:

			audiosource.clip = instance.menu_BGM;
			break;
		}
	}
}
