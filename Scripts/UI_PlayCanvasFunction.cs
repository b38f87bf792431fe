/*
 * Switches the play screen between running, paused, failed and cleared. Each opening call hides
 * the player object and shows its panel through animator flags. It also sets Time.timeScale to 0
 * and records the panel in StageManager.UI_name. Only the pause can be closed here, which restores
 * time and clears UI_name. Start counts one more game played and registers this object as
 * PlayManager.UI_parent.
 */
using UnityEngine;

public class UI_PlayCanvasFunction : MonoBehaviour
{
    // ポーズ関連オブジェクト
    [SerializeField] GameObject pouse_object;
    [SerializeField] GameObject pouse_image_object;

    // プレイヤー関連
    [SerializeField] GameObject play_object;

    // ゲームオーバー関連
    [SerializeField] GameObject fail_object;

    // ゲームクリア関連
    [SerializeField] GameObject success_object;

    // サブカメラオブジェクト
    [SerializeField] GameObject subCamera;

    // サブカメラオブジェクト
    [SerializeField] GameObject updownCamera;

    // Start is called before the first frame update
    void Start()
    {
        // Start runs for each new instance, so a retry that reloads the scene counts as another
        // game.
        SaveDataManager.SetPlayGamePlusOne();

        // シーン毎にオブジェクト入れ直し
        PlayManager.UI_parent = gameObject;

    }

    /// <summary>
    /// ポーズオブジェクトを呼び出し
    /// </summary>
    public void SetOpenPouse()
    {
        pouse_object.SetActive(true);
        pouse_object.GetComponent<Animator>().SetBool("open", true);
        pouse_object.GetComponent<Animator>().SetBool("close", false);
        // The children's close flags are cleared so their animations can play again after an
        // earlier SetClosePouse set them.
        foreach (Transform child in pouse_image_object.transform)
        {
            child.gameObject.GetComponent<Animator>().SetBool("close", false);
        }
        // ポーズ処理
        Time.timeScale = 0.0f;
        play_object.SetActive(false);
        // "Pouse" is the exact string stored, so code that reads UI_name must match that spelling.
        StageManager.UI_name = "Pouse";
    }

    /// <summary>
    /// ポーズオブジェクトを非表示
    /// </summary>
    public void SetClosePouse()
    {
        play_object.SetActive(true);
        foreach (Transform child in pouse_image_object.transform)
        {
            child.gameObject.GetComponent<Animator>().SetBool("close", true);
        }
        // The pause panel stays active; only its flags change, and its animator handles hiding it.
        pouse_object.GetComponent<Animator>().SetBool("close", true);
        pouse_object.GetComponent<Animator>().SetBool("open", false);
        // Time resumes at once, while the close animation is still playing.
        Time.timeScale = 1f;
        StageManager.UI_name = null;
    }

    /// <summary>
    /// ゲームオーバーオブジェクトを呼び出し
    /// </summary>
    public void SetOpenFail()
    {
        play_object.SetActive(false);
        fail_object.SetActive(true);
        fail_object.GetComponent<Animator>().SetBool("open", true);
        Time.timeScale = 0f;
        StageManager.UI_name = "Fail";
    }

    /// <summary>
    /// ゲームクリアを呼び出し
    /// </summary>
    public void SetOpenSuccess()
    {
        play_object.SetActive(false);
        success_object.SetActive(true);
        success_object.GetComponent<Animator>().SetBool("open", true);
        Time.timeScale = 0f;
        StageManager.UI_name = "Success";
    }
}
