/*
 * Runs one play session of a stacking game as static state behind a single scene instance.
 * SetAllParts turns the stage word into a list of part prefabs, and SpawnParts creates one
 * instance at a time in parts_array. parts_number is one shared index: it picks the next prefab in
 * stage_parts and the live instance in parts_array, so GetNowParts, GetPreParts and GetPrePreParts
 * read at parts_number, -1 and -2. SetClaneOn hangs the current instance on crane_object's
 * DistanceJoint2D, first undoing a failed drop when mistake_name says so. SetClaneOff releases it
 * by pointing the joint back at the crane's own body.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PlayManager : MonoBehaviour
{
    /// <summary>
    /// The first Awake stores itself here; any later copy destroys its own GameObject. Calls that
    /// read instance.stage_parts need this set first.
    /// </summary>
    [SerializeField]
    public static PlayManager instance;

    /// <summary>
    /// A prefab taken from stage_parts, not a scene object; SpawnParts instantiates it.
    /// </summary>
    public static GameObject next_parts;
    /// <summary>
    /// Must be assigned by the scene before SetClaneOn, because SetAllParts clears it. Its position
    /// is the spawn point, its DistanceJoint2D holds the hanging part, and its AudioSource gives
    /// the crane sound.
    /// </summary>
    public static GameObject crane_object;
    public static GameObject craned_parts;
    public static GameObject main_camera;

    public static GameObject fail_UI;
    public static GameObject success_UI;
    public static GameObject UI_parent;

    /// <summary>
    /// Shared index into stage_parts and parts_array; the pre_mistake branch of SetClaneOn moves it
    /// back by one.
    /// </summary>
    public static int parts_number;
    public static bool to_build;
    public static bool GameClear;

    public static string form_name;
    /// <summary>
    /// Read as "pre_mistake", "mistake" or null by SetClaneOn and SetCameraDistance, and cleared
    /// once a mistake has been handled.
    /// </summary>
    public static string mistake_name;

    [SerializeField]
    public static List<GameObject> parts_array = new List<GameObject>();

    /// <summary>
    /// Margin from target_wall; GetCameraPosition uses it both to detect and to clamp a part near a
    /// wall.
    /// </summary>
    public static float killzone_touched_float = 6f;

    public List<GameObject> stage_parts = new List<GameObject>();

    void Awake()
    {
        if (instance != null)
        {
            Destroy(this.gameObject);
        }
        else if (instance == null)
        {
            instance = this;
        }
        DontDestroyOnLoad(this.gameObject);
    }
    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// The loop reads stage_name from its last character to its first. For "ABC", stage_parts
    /// becomes the prefabs for C, B, A, so the last character is built first.
    /// </summary>
    public static void SetAllParts(string stage_name)
    {
        parts_number = 0;
        parts_array.Clear();

        //ステージ名で割り振られたパーツ
        instance.stage_parts.Clear();
        for (int i = stage_name.Length - 1; i >= 0; i--)
        {
            string spritename = stage_name.Substring(i, 1);
            instance.stage_parts.Add((GameObject)Resources.Load("Prefabs/parts/" + spritename));
        }
        // Must come after the loop. An empty stage_name leaves stage_parts empty, and the [0] read
        // in SetFirstParts then throws.
        SetFirstParts();

        crane_object = null;
        to_build = false;
        GameClear = false;
        mistake_name = null;
    }
    static void SetFirstParts()
    {
        next_parts = instance.stage_parts[0];
        parts_number = 0;
    }
    /// <summary>
    /// Advances only while parts remain. With 3 parts, parts_number goes 0→1→2, and the call made
    /// at 2 sets GameClear instead, so parts_number never passes Count-1.
    /// </summary>
    static void SetNextParts()
    {

        if (GetBoolPreGameClear() == false)//ステージ最後だけスポーンなし
        {
            parts_number++;
            next_parts = instance.stage_parts[parts_number];
        }
        else
        {
            GameClear = true;
        }

    }
    public static void SetToBuildSwitch(bool switch_on)
    {
        to_build = switch_on;
    }
    public static void SetClaneOn()
    {
        // The part before the current one failed. The newest spawn is destroyed and parts_number
        // drops by one, so the failed part becomes the "now" part again and is put back on the
        // crane. Outside practice this also costs the parts penalty.
        if (mistake_name == "pre_mistake")
        {
            if (StageManager.stage_difficulty != "practice")
            {
                StageManager.SetPreMistakePoint();
            }
            // Must run before the decrement: DestroyParts finds its target at the current index
            // and points next_parts back at that slot's prefab.
            DestroyParts();
            parts_number--;

            mistake_name = null;
            SetClanePartsPosition();
            SetClanePartsReset();
            SetClane();
            SetSoundClane();
        }
        else if (mistake_name == "mistake")
        {
            SetClanePartsPosition();
            SetClanePartsReset();
            mistake_name = null;
            SetClane();
            SetSoundClane();
        }
        else if (mistake_name == null)
        {
            // In the "start" phase the first part is spawned with no height or score bookkeeping.
            if (phaseManager.Phase == "start")
            {
                SpawnParts();
                SetClane();
            }
            else
            {
                StageManager.SetGoodHeight();

                // parts_number still indexes the part just placed. The first placement (0) earns
                // no parts bonus.
                if (StageManager.stage_difficulty != "practice" && parts_number != 0)
                {
                    StageManager.SetPartsPoint();
                }

                SetNextParts();

                // When SetNextParts has just set GameClear, nothing is spawned and the crane stays
                // empty.
                if (GameClear == false)
                {
                    SpawnParts();
                    SetClane();
                }

            }
            SetSoundClane();
        }
    }
    /// <summary>
    /// Unity's Destroy takes effect at the end of the frame, so the second GetNowParts still
    /// returns the same object for Remove. That shortens parts_array by one.
    /// </summary>
    static void DestroyParts()
    {
        Destroy(PlayManager.GetNowParts());
        parts_array.Remove(GetNowParts());
        next_parts = instance.stage_parts[PlayManager.parts_number];
    }
    static void SpawnParts()
    {
        // The new part gets the prefab name plus the current index, e.g. "A[2]" when parts_number
        // is 2.
        GameObject parts = Instantiate(next_parts, crane_object.transform.position, Quaternion.identity);
        parts.name = GetNameNumber(next_parts);
        parts_array.Add(parts);
    }
    static void SetClane()
    {
        craned_parts = GetNowParts();
        crane_object.GetComponent<DistanceJoint2D>().connectedBody = craned_parts.GetComponent<Rigidbody2D>();
    }
    /// <summary>
    /// Clears velocity and freezes rotation while the part hangs. SetClaneOff and
    /// SetClanePartsResetButton lift the freeze.
    /// </summary>
    static void SetClanePartsPosition()
    {
        GetNowParts().transform.position = crane_object.transform.position;
        GetNowParts().GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        GetNowParts().GetComponent<Rigidbody2D>().angularVelocity = 0;
        GetNowParts().GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
    }
    static void SetClanePartsReset()
    {
        // Both the parts_object and the Parts_spawner components must be on the part, or
        // GetComponent returns null here.
        GetNowParts().GetComponent<parts_object>().SetResetCount();
        GetNowParts().GetComponent<Parts_spawner>().SetTenmaruReset();
    }
    /// <summary>
    /// Catching a failed part bumps its count through SendMessage and always deducts the fixed
    /// concrete fee.
    /// </summary>
    public static void SetClanePrePartsCountUp()//失敗したパーツを受け止める時
    {
        GetPreParts().SendMessage("SetPartsCountPlus");
        StageManager.SetFixedPoint();
    }
    public static void SetClanePartsResetButton()
    {
        SetClanePartsReset();
        GetNowParts().GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;

    }
    public static void SetClaneNowPartsCountUp()//成功したパーツを受け止める時
    {
        GetNowParts().SendMessage("SetPartsCountPlus");
    }

    /// <summary>
    /// Records the release height, then writes the joint's connected object into the last slot of
    /// parts_array. If the joint was already on the crane's own body, that slot becomes
    /// crane_object and the check below skips unfreezing. Reconnecting the joint to the crane's own
    /// Rigidbody2D is the detached state, and the fall counter goes up by one.
    /// </summary>
    public static void SetClaneOff()
    {
        craned_parts = null;
        StageManager.SetGoodHeightSub();
        PlayManager.parts_array[parts_array.Count - 1] = crane_object.GetComponent<DistanceJoint2D>().connectedBody.gameObject;

        if (GetNowParts() != crane_object)
        {
            GetNowParts().GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        }

        crane_object.GetComponent<DistanceJoint2D>().connectedBody = crane_object.GetComponent<Rigidbody2D>();
        SaveDataManager.SetFallPointPlusOne();
    }

    public static void SetSoundClane()
    {
        crane_object.GetComponent<AudioSource>().Play();
    }

    public static void SetCameraDistance()
    {
        // Chooses which part the camera follows: two back after pre_mistake, one back after
        // mistake, otherwise the current part.
        if (mistake_name == "pre_mistake")
        {
            main_camera.GetComponent<Main_camera_controll>().SetDistance(GetCameraPosition(GetPrePreParts()));
        }
        else if (mistake_name == "mistake")
        {
            main_camera.GetComponent<Main_camera_controll>().SetDistance(GetCameraPosition(GetPreParts()));
        }
        else
        {
            main_camera.GetComponent<Main_camera_controll>().SetDistance(GetCameraPosition(GetNowParts()));
        }
    }
    /// <summary>
    /// Keeps the target at least killzone_touched_float inside the wall. With target_wall 17 and
    /// margin 6, a part at x=14 is "right" and becomes x=11. A part at x=-14 becomes x=-11; other
    /// positions pass through unchanged.
    /// </summary>
    static Vector3 GetCameraPosition(GameObject obj)
    {
        if(StageManager.GetStringKillzone(killzone_touched_float, obj) == "left")
        {
            return new Vector3(- StageManager.target_wall + killzone_touched_float, obj.transform.position.y, obj.transform.position.z);
        }
        else if (StageManager.GetStringKillzone(killzone_touched_float, obj) == "right")
        {
            return new Vector3(StageManager.target_wall - killzone_touched_float, obj.transform.position.y, obj.transform.position.z);
        }
        return obj.transform.position;
    }
    public static Vector3 GetCameraDistanceY()
    {
        return GetPreParts().transform.position;
    }

    public static string GetNameNumber(GameObject former)
    {
        return former.name + GetObjectNumber();
    }
    public static string GetObjectNumber()
    {
        return "[" + parts_number + "]";
    }
    public static string GetObjectPreNumber()
    {
        return "[" + (parts_number - 1) + "]";
    }
    /// <summary>
    /// Matches the bracketed index anywhere in the name, e.g. "A[3]" when parts_number is 3.
    /// </summary>
    public static bool GetObjectNumberThere(string str)
    {
        if (str.IndexOf(GetObjectNumber()) != -1) return true;
        return false;
    }
    public static bool GetObjectPreNumberThere(string str)
    {
        if (str.IndexOf(GetObjectPreNumber()) != -1) return true;
        return false;
    }
    public static GameObject GetNowParts()
    {
        return parts_array[PlayManager.parts_number];
    }
    /// <summary>
    /// Throws when parts_number is 0; GetPrePreParts throws below 2.
    /// </summary>
    public static GameObject GetPreParts()
    {
        return parts_array[PlayManager.parts_number - 1];
    }
    public static GameObject GetPrePreParts()
    {
        return parts_array[PlayManager.parts_number - 2];
    }
    /// <summary>
    /// Walks only direct children of obj. The two getters below return the first match by name, or
    /// null.
    /// </summary>
    public static bool GetBoolChild_DP(GameObject obj)
    {
        foreach (Transform childTransform in obj.transform)
        {
            if (childTransform.name == "_d" || childTransform.name == "_p")
            {
                return true;
            }
        }
        return false;
    }
    public static GameObject GetChildObject_D(GameObject obj)
    {
        foreach (Transform childTransform in obj.transform)
        {
            if (childTransform.name == "_d")
            {
                return childTransform.gameObject;
            }
        }
        return null;
    }
    public static GameObject GetChildObject_P(GameObject obj)
    {
        foreach (Transform childTransform in obj.transform)
        {
            if (childTransform.name == "_p")
            {
                return childTransform.gameObject;
            }
        }
        return null;
    }
    /// <summary>
    /// With 5 parts this is true at index 4, the same case as GetBoolPreGameClear; GetBoolLastTwo
    /// is true at 3.
    /// </summary>
    public static bool GetBoolLastOne()
    {
        if (instance.stage_parts.Count - parts_number == 1) return true;
        return false;
    }
    public static bool GetBoolLastTwo()
    {
        if (instance.stage_parts.Count - parts_number == 2) return true;
        return false;
    }
    public static bool GetBoolPreGameClear()
    {
        if (parts_number == instance.stage_parts.Count - 1) return true;
        return false;
    }
    public static bool GetBoolGameClearJudgment()
    {
        if (StageManager.now_height >= StageManager.target_height) return true;
        return false;
    }
    public static bool GetBoolGameOver()
    {
        // Game over needs both empty concrete and an unresolved mistake.
        if (StageManager.now_concrete == 0 && PlayManager.mistake_name != null) return true;
        return false;
    }

    public static string GetTextResources(string str)
    {
        TextAsset resTextAsset = Resources.Load(str) as TextAsset;
        return resTextAsset.text;
    }
    public static string[] GetTextResourcesAll(string str)
    {
        TextAsset resTextAsset = Resources.Load(str) as TextAsset;
        // Splits on ';' only. The next method splits on "\r\n", so text using bare "\n" stays one
        // element.
        return resTextAsset.text.Split(';');
    }
    public static string[] GetTextResourcesEnterAll(string str)
    {
        TextAsset resTextAsset = Resources.Load(str) as TextAsset;
        return resTextAsset.text.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);
    }

    public static string GetSelectClearedString(string stage_name)
    {
        if (SaveDataManager.GetBoolClearStage(stage_name) == true)
        {
            // Cleared stages also show the saved best score to two decimals.
            return StageManager.GetLevel(stage_name) + "レベル" + " " + stage_name.Length + "文字" + " " + "キロク" + SaveDataManager.GetPlayScore(stage_name).ToString("N2") + "m";
        }
        return StageManager.GetLevel(stage_name) + "レベル" + " " + stage_name.Length + "文字";
    }

    public static void SetOpenBrowser(string message)
    {
        string format = "https://twitter.com/intent/tweet?&text={0}";
        // The message is URL-escaped before it is inserted as the share text, and the result opens
        // in the browser.
        string uri = string.Format(format, WWW.EscapeURL(message));
        Application.OpenURL(uri);
    }
    public static void SetOpenBrowserHashTag()
    {
        string format = "https://twitter.com/search?f=tweets&q=%23ツミキコトバ_リクエスト&src=typd";
        Application.OpenURL(format);
    }

    public static string GetShareMessage()
    {
        string str = "建築した言葉[";
        str += StageManager.stage_name;
        str += "]";
        str = str + " " + "Lv" + StageManager.stage_moji_level;
        str = str + " " + "目標" + StageManager.GetHeightDisplay(StageManager.target_height) + "m";
        str = str + " " + "結果" + StageManager.GetHeightDisplay(StageManager.now_height) + "m";
        if (StageManager.now_height >= StageManager.target_height)
        {
            str = str + " " + StageManager.GetDifficultyDisplay(StageManager.stage_difficulty) + "工事完了!！";
        }
        else
        {
            str = str + " " + "高さ不足のまま" + StageManager.GetDifficultyDisplay(StageManager.stage_difficulty) + "工事完了・・・";
        }

        // A description that already contains '#' is used as is; otherwise "#_" is put in front to
        // form a hashtag.
        if (StageManager.stage_description.IndexOf("#") != -1)
        {
            str = str + " " + StageManager.stage_description + " ";
        }
        else
        {
            str = str + " " + "#_" + StageManager.stage_description + " ";
        }
        str += " #ツミキコトバ";
        str += " https://word-tower.example/";
        return str;
    }
    /// <summary>
    /// Each character of the stage name, taken from last to first, is replaced by its key in
    /// word_pass. GetPasswordInput reads the password from last to first and maps keys back to
    /// characters. Encoding "AB" gives key(B)+key(A), and decoding restores "AB". Decoding reads
    /// one character per key, so it works only with single-character keys.
    /// </summary>
    public static string GetPassword()
    {
        string str = "pass[";
        for (int i = StageManager.stage_name.Length - 1; i >= 0; i--)
        {
            string moji = StageManager.stage_name.Substring(i, 1);
            str += GetPasswordKey(moji);
        }
        str += "] ";

        str = str + "sponser[" + StageManager.sponsor_name + "] ";
        if (StageManager.stage_description.IndexOf("#") != -1)
        {
            str = str + " " + StageManager.stage_description + " ";
        }
        else
        {
            str = str + " " + "#_" + StageManager.stage_description + " ";
        }
        str += "#ツミキコトバ #ツミキコトバ_リクエスト";
        str += " https://word-tower.example/request/";
        return str;
    }
    static string GetPasswordKey(string moji)
    {
        // Reverse lookup by value. A character with no entry yields a null key, which += appends
        // as nothing.
        return WordDataPasswordManager.word_pass.FirstOrDefault(pair => pair.Value == moji).Key;
    }
    public static string GetPasswordInput(string str)
    {
        string local_str = string.Empty;
        for (int i = str.Length - 1; i >= 0; i--)
        {
            string moji = str.Substring(i, 1);
            local_str += GetPasswordInputString(moji);
        }
        return local_str;
    }
    static string GetPasswordInputString(string moji)
    {
        // A character that is not a key makes the dictionary indexer throw KeyNotFoundException.
        return WordDataPasswordManager.word_pass[moji];
    }

    public static bool GetBoolInput(string word, string description, string sponser)
    {
        // Limits are inclusive: up to 20, 35 and 10 characters.
        if (word.Length <= 20 && description.Length <= 35 && sponser.Length <= 10) return true;
        return false;
    }
}
