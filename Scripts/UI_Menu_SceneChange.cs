/*
 * Runs scene transitions behind a close animation and shows a picture for the current play mode.
 * SetSceneName stores the target and switches music to the menu track or the stage difficulty's
 * track. It then mutes the music and sets the animator's close flag. SetDownAnime later calls
 * SceneChange, which restores time scale, resets the phase and loads the scene. In the logo scene
 * the component instead waits five seconds and heads for Title. It also swaps the picture when
 * StageManager.stage_playmode changes, and opens browser pages through PlayManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UI_Menu_SceneChange : MonoBehaviour
{
    Animator animator;

    // 選択画面イメージ
    public Sprite standard_image;
    public Sprite random_image;
    public Sprite request_image;

    Image image;

    string stage_mode_;

    string scene_name;

    float time;
    float timeLimit = 5.0f;

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        image = transform.Find("UI_select_image").gameObject.GetComponent<Image>();
        // In the logo scene the play-mode picture is not set here; Update sets it when the
        // five-second wait ends.
        if (SceneManager.GetActiveScene().name == "logo")
        {
            animator.SetBool("logo", true);
        }
        else
        {
            SetImage();
            stage_mode_ = StageManager.stage_playmode;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (SceneManager.GetActiveScene().name == "logo")
        {
            // time is not reset, so after five seconds SetImage and SetSceneName run on every
            // frame until the new scene replaces this object.
            if (time > timeLimit)
            {
                SetImage();
                SetSceneName("Title");
            }
            else
            {
                time += Time.deltaTime;
            }
        }
        else if (stage_mode_ != StageManager.stage_playmode)
        {
            // Caching the mode means SetImage runs once per change, for example when
            // UI_Request_form or UI_Request_input sets it to "riquest".
            stage_mode_ = StageManager.stage_playmode;
            SetImage();
        }
    }

    /// <summary>
    /// 開いた後にBGM再生
    /// </summary>
    public void SetOpenedAnime()
    {
        AudioManager.SetStartBGM();
    }

    /// <summary>
    /// イメージ画像を変更
    /// </summary>
    void SetImage()
    {
        switch (StageManager.stage_playmode)
        {
            case "standard":
                image.sprite = standard_image;
                break;
            case "random":
                image.sprite = random_image;
                break;
            // "riquest" is the value UI_Request_form and UI_Request_input write to stage_playmode.
            // Any mode not listed shows the standard picture.
            case "riquest":
                image.sprite = request_image;
                break;
            default:
                image.sprite = standard_image;
                break;
        }
    }

    /// <summary>
    /// アニメーション上にあげる
    /// </summary>
    public void SetUpAnime()
    {
        // This only starts the close animation; loading waits until SetDownAnime calls
        // SceneChange.
        animator.SetBool("close", true);
    }

    /// <summary>
    /// アニメーション上からシーン移動
    /// </summary>
    void SetDownAnime()
    {
        SceneChange();
    }

    /// <summary>
    /// 合言葉ブラウザ開く
    /// </summary>
    public void SetOpenedBrowserPass()
    {
        // Opens a browser page with the current stage's password text from PlayManager.
        PlayManager.SetOpenBrowser(PlayManager.GetPassword());
    }

    /// <summary>
    /// 共有ブラウザ開く
    /// </summary>
    public void SetOpenedBrowser()
    {
        PlayManager.SetOpenBrowser(PlayManager.GetShareMessage());
    }

    /// <summary>
    /// ハッシュタグ
    /// </summary>
    public void SetOpenBrowserHashTag()
    {
        PlayManager.SetOpenBrowserHashTag();
    }

    /// <summary>
    /// シーン移動の準備開始
    /// </summary>
    public void SetSceneName(string Scene_name)
    {
        scene_name = Scene_name;
        // The match is case sensitive: "Menu" and "Title" get the menu music, any other scene the
        // stage-difficulty music.
        if (scene_name == "Menu" || scene_name == "Title")
        {
            AudioManager.SetChangeBGM("Menu");
        }
        else
        {
            AudioManager.SetChangeBGM(StageManager.stage_difficulty);
        }
        AudioManager.SetMuteBGM();
        SetUpAnime();
    }


    /// <summary>
    /// シーン移動処理
    /// </summary>
    void SceneChange()
    {
        // The pause, fail and success screens in UI_PlayCanvasFunction set timeScale to 0, so it
        // is put back to 1 before any load.
        Time.timeScale = 1f;
        phaseManager.setPhaseStart();
        // Reloading the active scene calls StageManager.SetStageParts first, a step the path to a
        // different scene skips.
        if (SceneManager.GetActiveScene().name == scene_name)
        {
            StageManager.SetStageParts();
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        else
        {
            SceneManager.LoadScene(scene_name);
        }
    }
}
