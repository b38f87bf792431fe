/*
 * Tracks the pointer each frame in static fields that other scripts read. A 2D raycast under the
 * cursor fills enteredGameObject for hovering, and while the left button is held it also fills
 * selectedGameObject and selectedPoint. Raycasts are skipped while the pointer is over UI, so
 * button taps do not select world objects. Releasing the button clears the selection and clicked,
 * and a single instance persists across scene loads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchManager : MonoBehaviour
{
    [SerializeField]
    public static TouchManager instance;
    private Camera myCamera;
    Ray ray;
    RaycastHit2D hit;

    public static bool clicked;
    public static GameObject selectedGameObject;
    public static GameObject enteredGameObject;
    public static Vector2 selectedPoint;

    /// <summary>
    /// A later copy destroys its own GameObject; the first one stays through scene loads.
    /// </summary>
    private void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
        }
        //ゲームコントローラーとして抽象化して機能を統制させる
        else if (instance == null)
        {
            instance = this;
        }
        DontDestroyOnLoad(gameObject);  //シーン切り替え時もオブジェクトが移動
    }
    // Start is called before the first frame update
    void Start()
    {
        // Cached once; every raycast in Update uses this camera.
        myCamera = Camera.main;
    }

    // Update is called once per frame
    void Update()
    {
        // clicked is set while the button is held and is cleared only on release below.
        if (Input.GetMouseButton(0)) { clicked = true; }

        //ホバー対応
        if (IsPointerOverGameObject() == false)
        {
            //マウスオーバー
            Vector2 hoverPosition = Input.mousePosition;
            ray = myCamera.ScreenPointToRay(hoverPosition);
            hit = Physics2D.Raycast(ray.origin, ray.direction);
            if (hit)
            {
                // Hovering also moves selectedPoint, even with no button held; it keeps the ray
                // origin's x and y and drops z.
                selectedPoint = ray.origin;
                // enteredGameObject keeps its last value when the ray hits nothing; it is cleared
                // only while the pointer is over UI.
                enteredGameObject = hit.collider.gameObject;
            }
        }
        else
        {
            enteredGameObject = null;
        }

        //コンクリートやパーツをタップ対応
        if (Input.GetMouseButton(0) && IsPointerOverGameObject() == false)
        {
            Vector2 screenPosition = Input.mousePosition;
            ray = myCamera.ScreenPointToRay(screenPosition);
            hit = Physics2D.Raycast(ray.origin, ray.direction);
            if (hit)
            {
                selectedPoint = ray.origin;
                // Stays set while the button is held, even if later rays miss, until the release
                // below clears it.
                selectedGameObject = hit.collider.gameObject;
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            selectedGameObject = null;
            clicked = false;
        }
    }

    //UIタップ中ならtrue
    public static bool IsPointerOverGameObject()
    {
        // True if the mouse pointer, or any current touch by its finger id, is over an EventSystem
        // object; with no EventSystem it returns false.
        EventSystem systemCurrent = EventSystem.current;
        if (systemCurrent != null)
        {
            if (systemCurrent.IsPointerOverGameObject())
            {
                return true;
            }

            foreach (Touch touch in Input.touches)
            {
                if (systemCurrent.IsPointerOverGameObject(touch.fingerId))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Raycasts all UI at the mouse position and returns true only if a hit carries the "UI" tag.
    /// Unlike IsPointerOverGameObject, it does not check EventSystem.current for null, so an
    /// EventSystem must exist.
    /// </summary>
    public static bool IsPointerOverUI()
    {
        // EventSystem.current に問い合わせてレイキャスト結果を受け取る準備
        var eventData = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);
        eventData.position = Input.mousePosition;
        var list = new System.Collections.Generic.List<UnityEngine.EventSystems.RaycastResult>();

        // EventSystem.current にレイキャストのリクエストを送る
        UnityEngine.EventSystems.EventSystem.current.RaycastAll(eventData, list);

        // list には、レイキャストのヒット結果がまとめて受け取られる

        // list から Tag が UI なオブジェクトがあれば true を返す
        foreach (var result in list)
        {
            if (result.gameObject.tag == "UI")
            {
                return true;
            }
        }

        return false;
    }
}
