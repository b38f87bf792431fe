using UnityEngine;
using System.IO;
using UnityEngine.UI;

/// <summary>
/// Saves a screenshot named after the current date and time.
/// </summary>
public class UI_Menu_screenshot : MonoBehaviour
{
    AudioSource audiosource;
    public AudioClip audio_screenshot;

    // Start is called before the first frame update
    void Start()
    {
        audiosource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// スクリーンショットを保存
    /// </summary>
    public void SetCapture()
    {
        audiosource.PlayOneShot(audio_screenshot);
        if (!(Directory.Exists("Ixbero_screenshot")))
        {
            // The file name has minute resolution and unpadded fields, so two shots in the same
            // minute give the same name.
            Directory.CreateDirectory("Ixbero_screenshot");
        }
        ScreenCapture.CaptureScreenshot("Ixbero_screenshot/Ixbero_" + System.DateTime.Now.Year.ToString() + "_" + System.DateTime.Now.Month.ToString() + System.DateTime.Now.Day.ToString() + "_" + System.DateTime.Now.Hour.ToString() + System.DateTime.Now.Minute.ToString() + ".png");
    }
}
