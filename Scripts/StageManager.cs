/*
 * Holds stage settings and scoring as static state. SetStageParts sums per-character points into a
 * level, turns the level into a difficulty name, and uses that name's index to read parallel
 * tables for target height, wall distance, starting concrete and parts bonus. Concrete acts as the
 * player's currency: bonus methods add to it up to bonus_max, and penalty methods subtract down to
 * 0. The pre_height fields are moved by PlayManager's crane calls (release, next attach, mistake)
 * so each placement's height gain can be rated.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StageManager : MonoBehaviour {
    /// <summary>
    /// Set by the first Awake; later copies destroy their GameObject.
    /// </summary>
    [SerializeField]
    public static StageManager instance;

    public static GameObject controller_object;
    public static GameObject camera_object;
    public static GameObject sub_camera_object;

    public static string stage_playmode = "standard";

    public static int stage_moji_num;
    public static int stage_moji_level;
    public static int stage_weekly_number = 0;

    public static string stage_name = "コロコロ";
    public static string stage_formal_name = "コロコロ";
    public static string stage_description = "演習用ステージ「コロコロ」";
    public static string sponsor_name = "中途リアル社(カナ)";

    public static string UI_name;
    /// <summary>
    /// Level thresholds for "normal", "expart", "super" and "special", in rising order.
    /// </summary>
    public static int[] stage_auto_difficulty = new int[] { 25, 35, 50, 60 };
    public static string stage_difficulty = "easy";
    /// <summary>
    /// Order matches GetDifficultyNumber, 0 for "practice" through 5 for "special". The name and
    /// table arrays below share that index.
    /// </summary>
    public static string[] stage_difficultys = new string[] { "practice", "easy", "normal", "expart", "super", "special" };
    public static string[] stage_difficulty_name = new string[] { "練習", "小型", "中型", "大型", "特大", "一流" };
    static float[] target_height_list = new float[] { 1, 1.5f, 2, 2.4f, 2.8f, 3.1f };
    static float[] target_wall_list = new float[] { 18f, 17f, 17f, 16f, 16f, 15f };
    static int[] target_concrete_list = new int[] { 150, 100, 80, 50, 50, 35 };
    public static int[] concrete_bonus_list = new int[] { 10, 100, 200, 500, 1000, 2000 };
    public static int concrete_fixed_pay = 20;
    static int alarm_message_concrete_total = 30;
    static int[] target_parts_bonus_list = new int[] { 40, 35, 25, 20, 15, 10 };

    public static float target_height;
    public static float target_wall;
    public static int target_parts_bonus;

    public static GameObject Log_spawner_object;//LogスポーナーMainにあるCanvasの空に持たせる。

    public static int spawn_count;
    static int neko_bonus = 10;
    static int kami_bonus = 15;
    static int bonus_max = 200;
    /// <summary>
    /// Not read in the code shown here.
    /// </summary>
    public static int spawn_limit = 50;

    static bool height_good_mistake = false;
    static bool height_good_notmistake = false;
    static float[] pre_height_list = new float[] { 1.5f, 3f, 5f };
    static string[] height_good_string_list = new string[] { "可", "良", "高", "超" };
    static string height_good_string_premistake = "再";

    static float pre_pre_height = 0;
    static float pre_height = 0;
    static float pre_height_sub = 0;

    static float pre_height_difference = 0;

    public static float now_height = 0;
    public static int now_concrete = 0;
    static int local_levelpoint = 0;
    static string height_name = "";


    private void Awake()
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

    /// <summary>
    /// PlayManager is set up first from stage_name, and stage_difficulty is set before the table
    /// reads because GetDifficultyNow depends on it. A 4-character "easy" stage gets target_height
    /// 4×1.5=6, concrete 100, wall 17 and a parts bonus of 35.
    /// </summary>
    public static void SetStageParts()
    {
        PlayManager.SetAllParts(stage_name);
        UI_name = null;
        stage_moji_num = stage_name.Length;
        stage_moji_level = GetLevel(stage_name);
        //自動難易度の設定部
        stage_difficulty = GetLevelAutoName(stage_name);


        target_height = 0f;
        for (int i = 0; i < stage_name.Length; i++)
        {
            target_height += target_height_list[GetDifficultyNow()];
        }
        now_concrete = target_concrete_list[GetDifficultyNow()];
        target_wall = target_wall_list[GetDifficultyNow()];
        target_parts_bonus = target_parts_bonus_list[GetDifficultyNow()];

        pre_height = 0;
        pre_pre_height = 0;
    }

    public static void SetStageRequest(string sponser, string description, string pass)
    {
        sponsor_name = sponser;
        stage_description = description;
        // Decodes the password into the stage word. Emptying stage_difficulty keeps
        // GetDifficultyAutoName out of its practice branch, so a level is chosen automatically.
        stage_name = PlayManager.GetPasswordInput(pass);
        stage_formal_name = PlayManager.GetPasswordInput(pass);
        stage_difficulty = string.Empty;
        stage_playmode = "riquest";
        SetStageParts();
    }

    public static void SetPartsPoint()
    {
        Log_spawner_object.GetComponent<UI_log_spawn>().SetNekoIn(4);
        // Finds the log entry under Log_spawner_object by its clone path and writes the bonus
        // amount into its Text.
        Log_spawner_object.transform.Find("Log_image_parts_in(Clone)/Text").gameObject.GetComponent<Text>().text = "+" + target_parts_bonus.ToString();
        SetTargetBonus(target_parts_bonus);
    }
    public static void SetPreMistakePoint()
    {
        Log_spawner_object.GetComponent<UI_log_spawn>().SetNekoIn(5);
        Log_spawner_object.transform.Find("Log_image_parts_out(Clone)/Text").gameObject.GetComponent<Text>().text = "-" + target_parts_bonus.ToString();
        SetTargetBonusMinus(target_parts_bonus);
    }
    public static void SetNekoPoint()
    {
        Log_spawner_object.GetComponent<UI_log_spawn>().SetNekoIn(0);
        SetTargetBonus(neko_bonus);
    }
    public static void SetNekoMistakePoint()
    {
        Log_spawner_object.GetComponent<UI_log_spawn>().SetNekoIn(1);
        SetTargetBonusMinus(neko_bonus);
    }
    public static void SetKamiPoint()
    {
        Log_spawner_object.GetComponent<UI_log_spawn>().SetNekoIn(2);
        SetTargetBonus(kami_bonus);
    }
    public static void SetKamiMistakePoint()
    {
        Log_spawner_object.GetComponent<UI_log_spawn>().SetNekoIn(3);
        SetTargetBonusMinus(kami_bonus);
    }
    public static void SetFixedPoint()
    {
        Log_spawner_object.GetComponent<UI_log_spawn>().SetNekoIn(6);
        SetTargetBonusMinus(concrete_fixed_pay);
    }

    /// <summary>
    /// Caps at bonus_max, e.g. 190 + 15 gives 200. The minus version floors at 0, e.g. 10 - 20
    /// gives 0.
    /// </summary>
    static void SetTargetBonus(int num)
    {
        if (now_concrete + num > bonus_max) now_concrete = bonus_max;
        else now_concrete += num;
    }
    static void SetTargetBonusMinus(int num)
    {
        now_concrete -= num;
        if (now_concrete < 0) now_concrete = 0;
    }
    /// <summary>
    /// Runs on release through SetClaneOff: stores the release height and makes GetGoodHeight
    /// measure from it.
    /// </summary>
    public static void SetGoodHeightSub()
    {
        pre_height_sub = now_height;
        height_good_notmistake = true;
        height_good_mistake = false;
    }
    /// <summary>
    /// Runs before the next part is attached: the history shifts so pre_height becomes the last
    /// release height and the old one moves to pre_pre_height.
    /// </summary>
    public static void SetGoodHeight()
    {
        pre_pre_height = pre_height;
        pre_height = pre_height_sub;
        height_good_mistake = false;
        height_good_notmistake = false;
    }
    /// <summary>
    /// Restores the baseline from before the failed part and makes GetGoodHeightString return the
    /// retry mark.
    /// </summary>
    public static void SetGoodPreHeight()
    {
        if (pre_pre_height == 0f) pre_height = 0;
        else pre_height = pre_pre_height;
        height_good_mistake = true;
        height_good_notmistake = false;
    }
    /// <summary>
    /// Stores the baseline in pre_height_difference, which GetGoodHeightNumber reads, so this
    /// should run first to refresh it.
    /// </summary>
    public static float GetGoodHeight()
    {
        if (height_good_notmistake == true)
        {
            pre_height_difference = pre_height_sub;
        }
        else
        {
            pre_height_difference = pre_height;
        }
        return now_height - pre_height_difference;
    }
    /// <summary>
    /// Rates the gain against 1.5, 3 and 5: up to 1.5 gives 0, up to 3 gives 1, up to 5 gives 2,
    /// and above 5 gives 3. A gain of 4 passes 1.5 and 3, fails 5, and returns 2. The final 0 is
    /// reached only if pre_height_list is empty.
    /// </summary>
    public static int GetGoodHeightNumber()
    {
        for (int i = 0; pre_height_list.Length > i; i++)
        {
            if (now_height - pre_height_difference > pre_height_list[i])
            {
                if (pre_height_list.Length - 1 == i)
                {
                    return height_good_string_list.Length - 1;
                }
            }
            else
            {
                return i;
            }
        }
        return 0;
    }
    public static string GetGoodHeightString()
    {
        if (height_good_mistake == true) return height_good_string_premistake;
        return height_good_string_list[GetGoodHeightNumber()];
    }
    public static bool GetBoolHeightSuper()
    {
        if (GetGoodHeightNumber() == height_good_string_list.Length - 1) return true;
        return false;
    }

    public static void SetDrawingCansell()
    {
    }

    public static bool GetBoolConcreteAlarm()
    {
        if (now_concrete < alarm_message_concrete_total) return true;
        return false;
    }
    public static bool GetBoolConcreteZeroAlarm()
    {
        if (now_concrete == 0) return true;
        return false;
    }
    public static bool GetBoolHeightOver()
    {
        if (now_height >= target_height) return true;
        return false;
    }

    /// <summary>
    /// Sums the word_point of each character; a character missing from the table makes the indexer
    /// throw.
    /// </summary>
    public static int GetLevel(string name)
    {
        local_levelpoint = 0;
        for (int i = 0; i < name.Length; i++)
        {
            string moji = name.Substring(i, 1);
            local_levelpoint += WordDataManager.word_point[moji];
        }
        return local_levelpoint;
    }
    public static string GetLevelAutoName(string name)
    {
        return GetDifficultyAutoName(GetLevel(name));
    }
    public static int GetDifficultyNow()
    {
        return GetDifficultyNumber(stage_difficulty);
    }

    /// <summary>
    /// True for "expart", "super" and "special".
    /// </summary>
    public static bool GetBoolDifficultyHighlevel()
    {
        if (GetDifficultyNow() > 2) return true;
        return false;
    }

    private static int GetDifficultyNumber(string difficulty_)
    {
        switch (difficulty_)
        {
            case "practice":
                return 0;
            case "easy":
                return 1;
            case "normal":
                return 2;
            case "expart":
                return 3;
            case "super":
                return 4;
            case "special":
                return 5;
            default:
                return 0;
        }
    }
    /// <summary>
    /// A stage already set to practice stays practice. Otherwise level 40 is at least 35 but below
    /// 50, so it gives "expart", and anything under 25 gives "easy".
    /// </summary>
    private static string GetDifficultyAutoName(int num)
    {
        if (stage_difficulty != "practice")
        {
            if (num >= stage_auto_difficulty[3])
            {
                return "special";
            }
            else if (num >= stage_auto_difficulty[2])
            {
                return "super";
            }
            else if (num >= stage_auto_difficulty[1])
            {
                return "expart";
            }
            else if (num >= stage_auto_difficulty[0])
            {
                return "normal";
            }
            else
            {
                return "easy";
            }
        }
        return "practice";
    }
    /// <summary>
    /// Uses the same thresholds for any stage name and ignores the current difficulty, so it never
    /// returns the practice label.
    /// </summary>
    public static string GetDifficultyDisplayStageName(string stagename)
    {
        if (GetLevel(stagename) >= stage_auto_difficulty[3])
        {
            return stage_difficulty_name[5];
        }
        else if (GetLevel(stagename) >= stage_auto_difficulty[2])
        {
            return stage_difficulty_name[4];
        }
        else if (GetLevel(stagename) >= stage_auto_difficulty[1])
        {
            return stage_difficulty_name[3];
        }
        else if (GetLevel(stagename) >= stage_auto_difficulty[0])
        {
            return stage_difficulty_name[2];
        }
        else
        {
            return stage_difficulty_name[1];
        }
    }
    public static string GetDifficultyDisplay(string difficulty_)
    {
        return stage_difficulty_name[GetDifficultyNumber(difficulty_)];
    }
    public static string GetHeightDisplay(float score_now)
    {
        // Formats with two decimals, using the current culture's separators.
        height_name = score_now.ToString("N2");
        return height_name;
    }

    /// <summary>
    /// Returns "right" when obj is within wall_f of +target_wall, "left" when within wall_f of
    /// -target_wall, and null otherwise.
    /// </summary>
    public static string GetStringKillzone(float wall_f, GameObject obj)
    {
        if (StageManager.target_wall - obj.transform.position.x < wall_f) return "right";
        else if (-StageManager.target_wall + wall_f > obj.transform.position.x) return "left";
        return null;
    }



}
