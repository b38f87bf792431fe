/*
 * At Start, copies the stored volume_BGM and volume_SE values directly into the mixer's BGM and SE
 * parameters, using 0 for any key that was never saved.
 */
using UnityEngine;
using UnityEngine.Audio;

public class UI_config_default : MonoBehaviour {
    //音声を変更したい場合はInspectorから入力してください。
    [SerializeField]
    public AudioMixer audioMixer;

    void Start()
    {
        //AudioMixerのBGM[dB]をPlayerPrafsのvolume_BGMの値に
        audioMixer.SetFloat("BGM", PlayerPrefs.GetFloat("volume_BGM", 0f));
        //AudioMixerのSE[dB]をPlayerPrafsのvolume_SEの値に
        audioMixer.SetFloat("SE", PlayerPrefs.GetFloat("volume_SE", 0f));
    }

    void Update()
    {

    }

}
