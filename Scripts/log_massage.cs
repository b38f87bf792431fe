/*
 * Shows one advice message at a time as a child prefab and plays alarm sounds, choosing the text
 * each physics step from the phase and game state. Standard practice mode uses the tutorial
 * variants, and every other mode uses SetNormalMessage. All display goes through SetMessage or
 * SetMessageTutorialPosition, which do nothing when the key equals log_name, so a repeated key
 * neither rebuilds the object nor replays a sound. In draw, DrawPhaseMessage checks alarms every
 * step and adds advice once per draw phase, guarded by once, which the wait messages clear.
 */
using UnityEngine;
using UnityEngine.UI;

public class log_massage : MonoBehaviour
{
    AudioSource soundsource;
    public AudioClip audio_alarm;
    public AudioClip audio_premistake;
    public AudioClip audio_mistake;
    public AudioClip audio_good;


    [SerializeField] Sprite ki_image; // エディタで設定
    [SerializeField] Sprite do_image; // エディタで設定
    [SerializeField] Sprite ai_image; // エディタで設定
    [SerializeField] Sprite raku_image; // エディタで設定

    private GameObject log_object;
    private Text log_child_text;
    private Image log_child_image;
    private string log_name;
    private bool once;
    /// <summary>
    /// Grades the mistake advice. Each draw phase after a mistake adds 1, a pre-mistake adds 2, and
    /// any other wait message resets the count to 0.
    /// </summary>
    private int log_mistake_draw_count;


    /// <summary>
    /// Number of keys in each numbered set. Keys run from 0 to total-1, for example UI_advice_0 to
    /// UI_advice_16.
    /// </summary>
    private int normal_message_total = 17;
    private int high_message_total = 15;
    private int super_message_total = 10;
    /// <summary>
    /// Passed to StageManager.GetStringKillzone together with the camera to decide the left and
    /// right alarms.
    /// </summary>
    private float killzone_message_float = 8;

    private string number_string;
    


    // Start is called before the first frame update
    void Start()
    {
        soundsource = gameObject.GetComponent<AudioSource>();

    }

    void FixedUpdate()
    {
        //優先メッセージを表示

        if (StageManager.stage_playmode == "standard" && StageManager.stage_difficulty == "practice")
        {
            // The tutorial branch differs only in start and draw, where it shows the single
            // play_tutorial message in the tutorial prefab.
            SetTutorialMessage();

        }else{

            SetNormalMessage();
        
        }
    }

    private void SetNormalMessage()
    {
    switch (phaseManager.Phase)
        {

            case "wait":
            
                SetWaitMessage();

                break;
            case "start":

                SetMessage("UI_first");
                
                break;
            case "draw":

                // log_object != null makes draw wait until a message is on screen, such as the
                // wait message shown before it.
                if(PlayManager.parts_number != 0 && log_object != null)
                {
                    DrawPhaseMessage();
                }

                break;

            case "build":

                SetbuildMessage();

                break;
            case "end":

                break;
            default:
                
                break;
        }        

    }

    /// <summary>
    /// Also sets the draw-phase message, and that key matches no wait case, so the advice guard
    /// never opens here and log_mistake_draw_count is never changed.
    /// </summary>
    private void SetTutorialMessage()
    {
    switch (phaseManager.Phase)
        {

            case "wait":
            
                SetWaitMessage();

                break;
            case "start":

                SetMessageTutorialPosition("play_tutorial");
                
                break;
            case "draw":

                if(PlayManager.parts_number != 0 && log_object != null)
                {
                    SetMessageTutorialPosition("play_tutorial");
                }

                break;

            case "build":

                SetbuildMessage();

                break;
            case "end":

                break;
            default:
                
                break;
        }        

    }
    private void SetWaitMessage()
    {
        // mistake outranks pre_mistake, and any other value, including null, shows the good
        // message.
        if(PlayManager.mistake_name == "mistake")
        {

            SetMessage("UI_wait_mistake");
    
        }else if(PlayManager.mistake_name == "pre_mistake")
        {

            SetMessage("UI_wait_premistake");
    
        }else
        {
            SetMessage("UI_wait_good");
        }

        // Clearing once here lets the next draw phase choose advice again.
        once = false;
    }

    private void SetbuildMessage()
    {
        // Unlike the wait case, nothing changes when there is no mistake and concrete is not 0, so
        // the current message stays.
        if(PlayManager.mistake_name == "mistake")
        {

            SetMessage("UI_wait_mistake");
    
        }else if(PlayManager.mistake_name == "pre_mistake")
        {

            SetMessage("UI_wait_premistake");
    
        }else if(StageManager.now_concrete == 0)
        {
            SetMessage("UI_wait_mmmm");
        }
    }

    /// <summary>
    /// The alarms form an else-if chain, so at most one shows per step. For example, with the last
    /// part and zero concrete, only UI_last appears.
    /// </summary>
    private void DrawPhaseMessage()
    {
        // The message shown before this step's alarms, e.g. the wait message the advice follows.
        string wait_name = log_name;

        //アラート
        if (PlayManager.GetBoolLastOne())//最後の一つの駒
        {
            SetSoundAlarm("UI_last", audio_alarm);
            SetMessage("UI_last");
        }
        else if (StageManager.GetBoolConcreteZeroAlarm())//コンクリート0
        {
             SetSoundAlarm("UI_alarm_concrate_zero", audio_alarm);
             SetMessage("UI_alarm_concrate_zero");
        }
        else if (StageManager.GetBoolConcreteAlarm())//コンクリート消費が高すぎるとき
        {
             SetSoundAlarm("UI_alarm_concrate", audio_alarm);
             SetMessage("UI_alarm_concrate");

        }
        else if (GetBoolHeight())//高さをとるよう命令があるとき
        {
             SetSoundAlarm("UI_alarm_height", audio_alarm);
             SetMessage("UI_alarm_height");
        }
        else if (PlayManager.parts_number == 10)//風のとき
        {
            SetSoundAlarm("UI_alarm_wind", audio_alarm);
            SetMessage("UI_alarm_wind");

        }else if (StageManager.GetStringKillzone(killzone_message_float, StageManager.camera_object) == "left")//キルゾーンより左
        {
            SetSoundAlarm("UI_alarm_parts_left", audio_alarm);
            SetMessage("UI_alarm_parts_left");

        }else if (StageManager.GetStringKillzone(killzone_message_float, StageManager.camera_object) == "right")//キルゾーンより右
        {
            SetSoundAlarm("UI_alarm_parts_right", audio_alarm);
            SetMessage("UI_alarm_parts_right");

            //解消アラート
        }
        else if (!StageManager.GetBoolHeightSuper() && log_name.IndexOf("height_high") != -1)//高い高さがミスしたとき
        {
             SetSoundAlarm("UI_alarm_high_miss", audio_good);
             SetMessage("UI_alarm_high_miss");

        }
        else if(log_name.IndexOf("UI_alarm_concrate") != -1 && !StageManager.GetBoolConcreteAlarm())
        {
            SetSoundAlarm("UI_alarm_cansell", audio_good);
            SetMessage("UI_alarm_cansell");
        }

        // The advice below is chosen once per draw phase, just after a wait message, so wait_name
        // holds that wait message even when an alarm has just replaced it.
        if (!once)
        {
            switch (wait_name)
            {
                //注意メッセージ
                case "UI_wait_mistake":

                    // Counts 0 to 1 give UI_mistake_0, 2 gives _1, 3 to 4 give _2, 5 to 6 give _3,
                    // and 7 or more give _4.
                    if (log_mistake_draw_count > 6)
                    {
                       SetMessage("UI_mistake_4");

                    }else if(log_mistake_draw_count > 4)
                    {
                       SetMessage("UI_mistake_3");

                    }else if(log_mistake_draw_count > 2)
                    {
                       SetMessage("UI_mistake_2");

                    }else if(log_mistake_draw_count > 1)
                    {
                       SetMessage("UI_mistake_1");
                       
                    }else
                    {
                       SetMessage("UI_mistake_0");
                    }

                    log_mistake_draw_count++;
                    
                    break;
                case "UI_wait_premistake":

                       SetMessage("UI_mistake_pre");
                       // For example, a count of 1 followed by a pre-mistake gives 3, so the next
                       // mistake shows UI_mistake_2.
                       log_mistake_draw_count = 2 + log_mistake_draw_count;

                    break;

                //なんでもメッセージ
                default:

                    // Super height takes precedence over the difficulty-based advice.
                    if(StageManager.GetBoolHeightSuper())
                    {
                        DrawPhaseMessageNormal("UI_height_high_", super_message_total);

                    }else
                    {
                        SetDrawPhaseAvbice();
                    }

                    
                    log_mistake_draw_count = 0;


                    break;
            }

            once = true;
        }
    }
    private bool GetBoolHeight()
    {
        // Checks at two points: when parts_number equals half the stage parts (integer division)
        // and when it equals three quarters rounded. Mathf.Round sends .5 to the even number, so 6
        // parts give 4.5, which becomes 4. With 20 parts and target 100, the checks fire at 10 and
        // 15; at 10 the alarm shows if now_height is below 50.
        if(PlayManager.instance.stage_parts.Count/2 == PlayManager.parts_number
            && GetMathFloat() > StageManager.now_height)
        {
            return true;
        }
        if(Mathf.Round(PlayManager.instance.stage_parts.Count*0.75f) == PlayManager.parts_number
            && GetMathFloat() > StageManager.now_height)
        {
            return true;
        }

        return false;
    }
    private float GetMathFloat()
    {
      // The float cast avoids integer division. For example, 10 of 20 parts gives 0.5 of
      // target_height.
      return StageManager.target_height * (PlayManager.parts_number/(float)PlayManager.instance.stage_parts.Count);  
    }


    private void SetDrawPhaseAvbice()
    {


        if(StageManager.GetBoolDifficultyHighlevel())
        {
            //上級
            DrawPhaseMessageNormal("UI_highlevel_", high_message_total);

        }else
        {
            //通常
            DrawPhaseMessageNormal("UI_advice_", normal_message_total);
        }
    }

    private void DrawPhaseMessageNormal(string message, int total)
    {
            if (StageManager.now_concrete > 250)
            {
                // Above 250 concrete, two extra slots are rolled and both show fever, so 2 in
                // total+2.
                int i = Random.Range(0, total+2);
                if (i >= total)
                {
                   SetMessage("UI_alarm_fever");

                }else
                {
                   SetMessage(message+i);

                }

            }else
            {
                // Integer Random.Range excludes the maximum, so i stays within the existing keys.
                // For example, "UI_advice_" + 7 gives UI_advice_7.
                int i = Random.Range(0, total);
                SetMessage(message+i);
            }        
    }

    private void SetMessage(string message)
    {
        // The equality check keeps the current object when the same key is requested every step.
        // Any other key replaces the object and updates log_name.
        if(!GetBoolMessage(message))
        {
            log_name = message;
            Destroy(log_object);

            //通常
            if (message.IndexOf("alarm") != -1 || message.IndexOf("wait") != -1 || PlayManager.mistake_name != null)
            {
                log_object = Instantiate((GameObject)Resources.Load("Prefabs/UI_message/Log_draw_standard"));
            }else
            {
                log_object = Instantiate((GameObject)Resources.Load("Prefabs/UI_message/Log_draw_standard"));
            }

            // With false as the second argument, the prefab keeps its own local layout under this
            // UI object.
            log_object.transform.SetParent(this.gameObject.transform, false);
            // Every key, including alarm and wait keys, needs a matching text resource under this
            // path.
            log_object.transform.Find("Text").gameObject.GetComponent<Text>().text = PlayManager.GetTextResources("Text/UI_advice_text/" + message);
            log_object.transform.Find("Image").gameObject.GetComponent<Image>().sprite = GetSpriteToryo(message);
        }

    }

    private void SetMessageTutorialPosition(string message)
    {
        if(!GetBoolMessage(message))
        {
            log_name = message;
            Destroy(log_object);

            log_object = Instantiate((GameObject)Resources.Load("Prefabs/UI_message/Log_draw_tutorial"));

            log_object.transform.SetParent(this.gameObject.transform, false);
            log_object.transform.Find("Text").gameObject.GetComponent<Text>().text = PlayManager.GetTextResources("Text/UI_advice_text/" + message);
            log_object.transform.Find("Image").gameObject.GetComponent<Image>().sprite = GetSpriteToryo(message);
        }

    }

    /// <summary>
    /// A null log_name counts as no match, so the first message always displays.
    /// </summary>
    private bool GetBoolMessage(string message)
    {
        if (log_name == null)
        {
            return false;
        }else if (log_name == message)
        {
            return true;
        }else
        {
            return false;
        }
    }

    /// <summary>
    /// SetMessage updates log_name, so this compares with the previous message. That is why each
    /// alarm calls SetSoundAlarm before SetMessage, so the sound plays only when the alarm first
    /// appears.
    /// </summary>
    private void SetSoundAlarm(string message, AudioClip audio)
    {
        if (log_name != message)
        {
            soundsource.PlayOneShot(audio);
        }
    }

    /// <summary>
    /// Chooses the sprite by the first prefix found in the key and then by the text after it. For
    /// example, UI_advice_12 selects raku_image and UI_advice_1 falls to ki_image.
    /// </summary>
    private Sprite GetSpriteToryo(string message)
    {
        //アドバイスだけ、数字が必要
        if (message.IndexOf("advice_") != -1)
        {
            // 一致する文字列以後の文字列を取得する
            string find_str = "advice_";
            // Takes the text after the first occurrence of the prefix. number_string is only
            // scratch for this method.
            number_string = message.Substring(message.IndexOf(find_str) + find_str.Length);
            switch(number_string){
                case "0":
                    return do_image;

                case "2":
                    return raku_image;

                case "4":
                    return raku_image;

                case "5":
                    return raku_image;

                case "9":
                    return raku_image;

                case "11":
                    return raku_image;

                case "12":
                    return raku_image;
            
                default:
                    return ki_image;
            }
        }else if (message.IndexOf("highlevel_") != -1)
        {
            string find_str = "highlevel_";
            // For example, UI_highlevel_13 gives "13".
            number_string = message.Substring(message.IndexOf(find_str) + find_str.Length);
            switch(number_string){
                
                case "8":
                    return do_image;

                case "3":
                    return raku_image;
                
                case "4":
                    return raku_image;

                case "6":
                    return raku_image;

                case "9":
                    return raku_image;

                case "13":
                    return raku_image;

                case "14":
                    return raku_image;
            
                default:
                    return ki_image;
            }
        }else if (message.IndexOf("height_high_") != -1)
        {
            string find_str = "height_high_";
            // Super-height keys default to do_image rather than ki_image.
            number_string = message.Substring(message.IndexOf(find_str) + find_str.Length);
            switch(number_string){

                case "3":
                    return raku_image;
                
                case "4":
                    return raku_image;
                    
                case "6":
                    return raku_image;

                default:
                    return do_image;
            }
        }else if(message.IndexOf("alarm_") != -1)
        {
            string find_str = "alarm_";
            // For example, UI_alarm_concrate_zero gives "concrate_zero". Keys with no listed case,
            // such as UI_alarm_cansell, fall to ki_image.
            number_string = message.Substring(message.IndexOf(find_str) + find_str.Length);
            switch(number_string){
                case "concrate":
                    return raku_image;

                case "concrate_zero":
                    return do_image;

                case "height":
                    return raku_image;
                
                case "height_high":
                    return do_image;
                
                case "height_miss":
                    return raku_image;

                case "parts_left":
                    return raku_image;
                
                case "parts_right":
                    return raku_image;

                default:
                    return ki_image;
            }
        }else if (message.IndexOf("wait_") != -1)
        {
            string find_str = "wait_";
            // UI_wait_good has no case, so it uses ki_image.
            number_string = message.Substring(message.IndexOf(find_str) + find_str.Length);
            switch(number_string){
    
                case "mistake":
                    return raku_image;

                case "premistake":
                    return do_image;

                case "mmmm":
                    return raku_image;

                default:
                    return ki_image;
            }
        }else if(message.IndexOf("mistake_") != -1)
        {
            string find_str = "mistake_";
            // The wait keys never reach this branch, because the wait_ test above catches them
            // first.
            number_string = message.Substring(message.IndexOf(find_str) + find_str.Length);
            switch(number_string){
                case "0":
                    return raku_image;

                case "1":
                    return raku_image;

                case "2":
                    return raku_image;

                case "3":
                    return ai_image;

                case "4":
                    return raku_image;

                case "pre":
                    return ai_image;

                default:
                    return ki_image;
            }
        }else if(message.IndexOf("first") != -1)
        {
            // UI_first and UI_last are matched by plain words. play_tutorial matches no test and
            // takes the final default.
            return ki_image;

        }else if(message.IndexOf("last") != -1)
        {
            return do_image;

        }else
        {

            return ki_image;
        }
    }
}
