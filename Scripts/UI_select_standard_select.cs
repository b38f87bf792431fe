/*
 * Sets up the standard-mode difficulty-type buttons and hands off to the standard stage list.
 * SetSelectDiffculty stores diff + "_Boss" as the sheet name, and SetSelectDiffcultySpecialExtra
 * stores "specialextra_Boss". Each then rescans the slots, sets the title and shows each slot
 * whose index has a type text. A click stores that type through UIManager.SetUIStage, then calls
 * SetObject on the UI_select_standard_select_main cached from next_object in Start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UI_select_standard_select : MonoBehaviour
{
    /// <summary>
    /// SetObject fills this with the direct children that have a Button, in slot order. An index
    /// lines up with its slot only when each slot has exactly one such child.
    /// </summary>
    List<Button> select_buttons = new List<Button>();
    List<Text> select_texts = new List<Text>();

    [SerializeField]
    Text title_text;

    [SerializeField]
    GameObject[] select_objects;

    [SerializeField]
    GameObject next_object;

    UI_select_standard_select_main next_object_script;

    // Start is called before the first frame update
    void Start()
    {
        // Cached once here and used by every slot's click, so next_object must carry this
        // component.
        next_object_script = next_object.GetComponent<UI_select_standard_select_main>();
    }

    /// <summary>
    /// ボタン情報の取得
    /// </summary>
    private void SetObject()
    {
        select_buttons.Clear();
        select_texts.Clear();

        foreach (GameObject select_object in select_objects)
        {
            foreach (Transform t in select_object.transform)
            {
                if (t.GetComponent<Button>() != null)
                {
                    select_buttons.Add(t.GetComponent<Button>());
                }
                if (t.GetComponent<Text>() != null)
                {
                    select_texts.Add(t.GetComponent<Text>());
                }
            }
        }
    }

    /// <summary>
    /// 難易度の更新
    /// </summary>
    /// <param name="diff">difficulty 難易度名</param>
    public void SetSelectDiffculty(string diff)
    {
        SetObject();
        // A diff of d always yields the single sheet d_Boss, with no clock-based variant as in
        // random mode.
        UIManager.SetUIStageSheetName(diff + "_Boss");
        title_text.text = UIManager.GetStandardDiffcultyText_jp(diff);
        SetSelectButton();
    }

    /// <summary>
    /// 難易度の更新
    /// </summary>
    /// <返却値>無し</返却値>
    public void SetSelectDiffcultySpecialExtra()
    {
        SetObject();
        // UI_select_standard_select_main checks for this exact name to switch its title to the
        // special-extra text.
        UIManager.SetUIStageSheetName("specialextra_Boss");
        title_text.text = UIManager.GetStandardExtraDiffcultyText_jp();
        SetSelectButton();
    }

    /// <summary>
    /// ボタンの切り替え
    /// </summary>
    private void SetSelectButton()
    {
        int int_button_number = 0;
        foreach (GameObject select in select_objects)
        {
            SetSelectButtonUnActive(select, int_button_number);
            // Every slot is hidden first and shown again only when UIManager has a type at that
            // index, so no slot from an earlier difficulty lingers.
            if (UIManager.GetTypeText(int_button_number) != null)
            {
                SetSelectButtonActive(select, int_button_number);
            }
            int_button_number++;
        }
    }

    /// <summary>
    /// ボタンの表示処理
    /// </summary>
    /// <param name="select_object">ボタン</param>
    /// <param name="int_button_number">ボタン番号</param>
    private void SetSelectButtonActive(GameObject select_object, int int_button_number)
    {
        //ボタン情報
        select_object.SetActive(true);

        //名前追加
        select_texts[int_button_number].text = UIManager.GetTypeText_jp(int_button_number);

        //クリアマーク
        SetOpenKanryo(select_object, UIManager.GetTypeAllCleared(int_button_number));

        //シートデータ受け取るデータ準備
        string type = UIManager.GetTypeText(int_button_number);
        //ボタンを押したとき
        // Listeners are reset on every setup, so a click runs only this difficulty's type.
        select_buttons[int_button_number].onClick.RemoveAllListeners();
        select_buttons[int_button_number].onClick.AddListener(() => SetType(type));

        // Runs after SetType, so the stage panel rebuilds with the type just stored.
        select_buttons[int_button_number].onClick.AddListener(() => next_object_script.SetObject());
    }

    /// <summary>
    /// ボタンの非表示処理
    /// </summary>
    /// <param name="select_object">ボタン</param>
    /// <param name="int_button_number">ボタン番号</param>
    private void SetSelectButtonUnActive(GameObject select_object, int int_button_number)
    {
        select_object.SetActive(false);
    }

    /// <summary>
    /// Toggles every grandchild of the slot, unlike the stage panel's version, which only touches
    /// children named "kanryo".
    /// </summary>
    private void SetOpenKanryo(GameObject select_object, bool open)
    {
        foreach (Transform select_child in select_object.transform)
        {
            if(0 < select_child.childCount)
            {
                foreach(Transform select_cchild in select_child)
                {
                    if (open)
                    {
                        select_cchild.gameObject.SetActive(true);
                    }
                    else
                    {
                        select_cchild.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    //------------------------------採用------------------------------

    private void SetType(string type)
    {
        UIManager.SetUIStage(type);
    }
}
