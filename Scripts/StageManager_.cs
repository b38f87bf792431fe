/*
 * Holds game-wide stage settings and running totals in static fields, and turns a stage name into
 * a difficulty, a target height, starting concrete and bonuses. SetStageParts must run before
 * play, because it sets the difficulty through which every five-entry table is read. Each
 * Set...Point method spawns a log popup through the UI_log_spawn component on Log_spawner_object
 * and then adds or removes concrete. Gains stop at 300 and losses stop at 0. Level points are the
 * sum of per-character values from WordDataManager.word_point, and those points choose the
 * automatic difficulty.
 */
using UnityEngine;

public class StageManager_ : MonoBehaviour
{
    /// <summary>
    /// Set by Awake to the first StageManager_ that wakes, and used to spot later duplicates.
    /// </summary>
    [SerializeField]
    public static StageManager_ instance;   //抽象

    public static GameObject controller_object;     //ゲームコントローラ参照
    public static GameObject camera_object;         //カメラ
    public static GameObject sub_camera_object;     //動的カメラ

    public static string stage_playmode = "standard";       //プレイモード
    public static string stage_name = "コロコロ";            //ゲームコードネーム　生成名兼上限
    public static string stage_formal_name = "コロコロ";     //ゲーム正式名　ログイン有:ユーザー回答
    public static string stage_description = "演習用ステージ「コロコロ」"; //ゲーム紹介

    public static string sponsor_name = "中途リアル社(カナ)";  //取り扱い店

    public static int stage_moji_num;   //文字数
    public static int stage_moji_level; //レベルポイント
    public static string UI_name;

    //ゲームレベル別固定リソース
    public static int[] stage_auto_difficulty = new int[3] { 20, 40, 60 };  //Auto時の難易度指定用リソース

    /// <summary>
    /// GetDifficultyNumber maps these five keys to 0..4 to index the five-entry tables, and treats
    /// any other string as 0.
    /// </summary>
    public static string stage_difficulty = "practice"; //練習：practice、小型：easy、中型：normal、大型：expart、特大：super
    public static string[] stage_difficulty_name = new string[5] { "練習", "小型", "中型", "大型", "特大" };

    public static float target_height;      //長さ
    /// <summary>
    /// Height added for each character of stage_name, indexed by difficulty.
    /// </summary>
    private static float[] target_height_list = new float[5] { 2f, 2.5f, 2.7f, 2.9f, 3.22f };

    public static float target_wall;        //横幅限界：計測器系は固定値
    private static float[] target_wall_list = new float[5] { 15f, 15f, 14f, 14f, 13.75f };

    /// <summary>
    /// SetStageParts copies the entry for the current difficulty into now_concrete.
    /// </summary>
    private static int[] target_concrete_list = new int[5] { 300, 100, 70, 50, 35 };    //現在のコンクリート残量
    public static int[] concrete_bonus_list = new int[5] { 20, 100, 200, 500, 1000 };    //積んだ時ボーナス

    public static int concrete_fixed_pay = 20;  //修正補助金

    public static int target_parts_bonus;   //パーツ単位で渡る補助金
    private static int[] target_parts_bonus_list = new int[5] { 25, 25, 20, 15, 10 };

    public static float now_height;       //現在のハイト

    //ゲーム中加算
    public static float now_concrete;   //使うコンクリート
    private static int neko_bonus = 10; //ネコインポイント
    private static int kami_bonus = 15; //ネコインポイント
    public static GameObject Log_spawner_object;    //読込み先

    /// <summary>
    /// Ceiling that SetTargetBonus applies; SetTargetBonusMinus stops at 0 instead.
    /// </summary>
    private static int bonus_max = 300;     //コンクリート残量上限値

    //レベルポイントは文字あたりが決まっている　大文字10、文字あたり0、小文字１　というのを文字ごとに登録する　全角濁点、全角半濁点
    private static int local_levelpoint;    //途中結果
    private static string height_name;      //測定単位

    /// <summary>
    /// Keeps one persistent instance: the first to wake registers itself, any later one destroys
    /// its own GameObject, and DontDestroyOnLoad keeps the object through scene loads.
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

    //開始時ステージ情報の読込み
    public static void SetStageParts()
    {
        PlayManager.SetAllParts(stage_name);
        UI_name = null;
        stage_moji_num = stage_name.Length;
        // The difficulty is re-derived from the name's level points, except that
        // GetDifficultyAutoName leaves practice unchanged.
        stage_moji_level = GetLevel(stage_name);
        stage_difficulty = GetLevelAutoName(stage_name);

        // Target height grows by the per-character height at the chosen difficulty: four
        // characters at normal (index 2) give 4 × 2.7 = 10.8.
        target_height = 0;
        for (int num = 0; num < stage_name.Length; num++)
        {
            target_height += target_height_list[GetDifficultyNow()];
        }
        now_concrete = target_concrete_list[GetDifficultyNow()];     //現状持っているコンクリートの初期化

        // Wall limit and per-part bonus come from the same difficulty index; at practice they are
        // 15 and 25.
        target_wall = target_wall_list[GetDifficultyNow()];
        target_parts_bonus = target_parts_bonus_list[GetDifficultyNow()];   //パーツ配置ボーナス
    }

    //パススリーの対応
    public static void SetPartsPoint()
    {
        // Index 4 picks the fifth prefab in the spawner's Log_image array. The clone must exist
        // before the Find below, which looks it up by its "(Clone)" name and labels it with the
        // bonus, for example "+25" at practice.
        Log_spawner_object.GetComponent<UI_log_spawn>().SetNekoIn(4);
        Log_spawner_object.transform.Find("Log_image_parts_in(Clone)/Text").gameObject.GetComponent<UnityEngine.UI.Text>().text = "+" + target_parts_bonus.ToString();

        SetTargetBonus(target_parts_bonus);
    }

    //パススリーの対応
    public static void SetPreMistakePoint()
    {
        // Mirror of SetPartsPoint: popup index 5, a "-" label, and the bonus is subtracted.
        Log_spawner_object.GetComponent<UI_log_spawn>().SetNekoIn(5);
        Log_spawner_object.transform.Find("Log_image_parts_out(Clone)/Text").gameObject.GetComponent<UnityEngine.UI.Text>().text = "-" + target_parts_bonus.ToString();

        SetTargetBonusMinus(target_parts_bonus);
    }

    //ネコインをゲットした際の加算処理
    public static void SetNekoPoint()
    {
        // Popup indices 0 and 1 pair with a gain or loss of neko_bonus (10); indices 2 and 3 pair
        // with kami_bonus (15).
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
        // Index 6 pairs with a fixed charge of concrete_fixed_pay (20), taken from the stock.
        Log_spawner_object.GetComponent<UI_log_spawn>().SetNekoIn(6);

        SetTargetBonusMinus(concrete_fixed_pay);

    }

    /// <summary>
    /// Adds num but never goes past bonus_max: 295 + 10 becomes 300, not 305.
    /// </summary>
    private static void SetTargetBonus(int num)
    {
        if (now_concrete + num > bonus_max)
        {
            now_concrete = bonus_max;
        }
        else
        {
            now_concrete += num;
        }
    }

    /// <summary>
    /// Subtracts num and floors the result at 0: 15 − 20 leaves 0.
    /// </summary>
    private static void SetTargetBonusMinus(int num)
    {
        now_concrete -= num;
        if (now_concrete < 0)
        {
            now_concrete = 0;
        }
    }

    

    /// <summary>
    /// Sums the point value of each single character of name, looked up in
    /// WordDataManager.word_point. Each character must be a key there, and an empty name scores 0.
    /// </summary>
    public static int GetLevel(string name)
    {
        local_levelpoint = 0;   //計算が他で狂うので、一時的な調整をしておく

        for (int num = 0; num < name.Length; num++)
        {
            string hiragana = name.Substring(num, 1);
            local_levelpoint += WordDataManager.word_point[hiragana];
        }

        return local_levelpoint;
    }

    /// <summary>
    /// Chains GetLevel into GetDifficultyAutoName, so the result also depends on the current
    /// stage_difficulty.
    /// </summary>
    public static string GetLevelAutoName(string name)
    {
        return GetDifficultyAutoName(GetLevel(name));
    }

    public static int GetDifficultyNow()
    {
        return GetDifficultyNumber(stage_difficulty);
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
            default:
                return 0;
        }
    }

    /// <summary>
    /// Outside practice, compares the level points with the thresholds 20, 40 and 60: 45 points
    /// passes 40 but not 60 and gives "expart", and 10 points gives "easy". In practice mode it
    /// returns "practice" whatever num is.
    /// </summary>
    private static string GetDifficultyAutoName(int num)
    {
        if (stage_difficulty != "practice")
        {
            if (num >= stage_auto_difficulty[2])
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
            return "easy";
        }   //不正対策だけ
        return "practice";
    }

    //サイズに応じても変えているあるので、残す
    public static string GetDifficultyDisplay(string difficulty_)
    {
        // Turns a difficulty key into its display name through the same 0..4 index, read from
        // StageManager.stage_difficulty_name; an unknown key gets the entry at index 0.
        return StageManager.stage_difficulty_name[(GetDifficultyNumber(difficulty_))];
    }

    public static string GetHeightDisplay(float score_now)
    {
        // Formats with two decimals, so 3.5 gives "3.50"; the result is also kept in height_name.
        height_name = score_now.ToString("N2");

        return height_name;
    }

    /// <summary>
    /// Reports which side wall the object is within wall_f of, with StageManager.target_wall as the
    /// half-width. With a wall of 14 and wall_f 1, x = 13.5 gives "right", x = −13.5 gives "left"
    /// and x = 0 gives null. The right side is checked first.
    /// </summary>
    public static string GetStringKillzone(float wall_f, GameObject obj)
    {
        if (StageManager.target_wall - obj.transform.position.x < wall_f)
        {
            return "right";
        }
        else if (-StageManager.target_wall + wall_f > obj.transform.position.x)
        {
            return "left";
        }
        else { return null; }
    }
}
