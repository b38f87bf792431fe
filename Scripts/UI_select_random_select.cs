/*
 * Sets up the row of difficulty-type buttons for random mode and hands off to the stage list.
 * SetSelectDiffculty or SetSelectDiffcultySpecial rescans the slot objects into button and text
 * lists, stores a sheet name in UIManager and sets the title. It then shows each slot whose index
 * has a type text in UIManager. A click stores that slot's type through UIManager.SetUIStage, then
 * calls SetObject on the UI_select_random_select_main cached from next_object in Start, so the
 * stage list rebuilds for the type just chosen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UI_select_random_select : MonoBehaviour
{
    /// <summary>
    /// SetObject fills this with every direct child of each slot that has a Button, in slot order.
    /// Index i matches select_objects[i] only when each slot has exactly one such child.
    /// </summary>
    List<Button> select_buttons = new List<Button>();
    /// <summary>
    /// Filled by the same scan as the button list, with direct children that hold a Text.
    /// </summary>
    List<Text> select_texts = new List<Text>();

    [SerializeField]
    Text title_text;

    [SerializeField]
    GameObject[] select_objects;

    [SerializeField]
    GameObject next_object;

    UI_select_random_select_main next_object_script;

    // Start is called before the first frame update
    void Start()
    {
        // Cached once here and used by every slot's click, so next_object must carry this
        // component.
        next_object_script = next_object.GetComponent<UI_select_random_select_main>();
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
        // Picks sheet 1 or 2 from the quarter-hour of the local clock: Minute / 15 gives 0 to 3,
        // even quarters map to 1 and odd quarters map to 2. Example: at minute 37, 37 / 15 = 2,
        // which is even, so the name becomes diff + "_1"; at minute 20, 20 / 15 = 1, which gives
        // diff + "_2".
        int now_m = System.DateTime.Now.Minute / 15;

        if (now_m % 2 == 0)
        {
            now_m = 1;
        }
        else
        {
            now_m = 2;
        }

        UIManager.SetUIStageSheetName(diff + "_" + now_m);
        title_text.text = UIManager.GetRandomDiffcultyText_jp(diff);
        SetSelectButton();
    }

    /// <summary>
    /// 難易度の更新
    /// </summary>
    /// <返却値>無し</返却値>
    public void SetSelectDiffcultySpecial()
    {
        SetObject();
        UIManager.SetUIStageSheetName("special_1");
        title_text.text = UIManager.GetRandomDiffcultyText_jp("special");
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
            // Every slot is hidden first and shown again only when UIManager has a type at that
            // index, so slots left over from a difficulty with more types do not stay visible.
            SetSelectButtonUnActive(select, int_button_number);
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
        // Listeners are cleared on every setup, so a click runs only this difficulty's type.
        select_buttons[int_button_number].onClick.RemoveAllListeners();
        select_buttons[int_button_number].onClick.AddListener(() => SetRandomType(type));

        // Listeners run in the order they are added, so UIManager already holds the chosen type
        // when the next panel rebuilds.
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
    /// Shows or hides every grandchild of the slot, meaning the children of any direct child that
    /// has children of its own, so the clear mark follows the all-cleared flag.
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

    private void SetRandomType(string type)
    {
        UIManager.SetUIStage(type);
    }
}
