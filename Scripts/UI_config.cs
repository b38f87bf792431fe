/*
 * Two sliders set the SE and BGM groups of a shared AudioMixer. Each maps its 0–1 value linearly
 * onto -80..0 dB and saves the raw slider value in PlayerPrefs. Two other handlers mute or unmute
 * this object's own AudioSource.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class UI_config : MonoBehaviour
{
    [SerializeField]
    AudioMixer audioMixer;

    public Slider volumeB;

    public Slider volumeS;

    void Start()
    {
        volumeS.value = PlayerPrefs.GetFloat("volume_SE", 1f);
        volumeB.value = PlayerPrefs.GetFloat("volume_BGM", 1f);
        // Start replaces the Inspector-assigned mixer with configManager's mixer, after the
        // sliders are restored from PlayerPrefs.
        audioMixer = configManager.instance.audioMixer;
    }

    public void SetVolumeSE()
    {
        // For example, a slider value of 0.5 gives Lerp(-80, 0, 0.5) = -40 dB, 0 gives -80 dB and
        // 1 gives 0 dB.
        audioMixer.SetFloat("SE", Mathf.Lerp(-80, 0, volumeS.value));
        PlayerPrefs.SetFloat("volume_SE", volumeS.value);
    }

    public void SetVolumeBGM()
    {
        audioMixer.SetFloat("BGM", Mathf.Lerp(-80, 0, volumeB.value));
        PlayerPrefs.SetFloat("volume_BGM", volumeB.value);
    }

    public void OnDisableMusic()
    {
        gameObject.GetComponent<AudioSource>().mute=true;        
    }
    
    public void OnAbleMusic()
    {
        gameObject.GetComponent<AudioSource>().mute=false;
    }
}
