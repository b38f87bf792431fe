/*
 * Each physics step, enables or disables the GO, PASS, unlock, UP and DOWN buttons and tints each
 * white or gray to match. The concrete and height checks set PASS and DOWN first, and then the
 * current phaseManager.Phase overrides them. Wait, build and end turn everything off; start turns
 * GO on and PASS, DOWN and unlock off; in draw, unlock and PASS follow the state of the current
 * and previous parts. References are cached in Start, so all five objects must be assigned and
 * carry the components fetched there.
 */
using UnityEngine;

public class UI_ControllButton : MonoBehaviour
{
    [SerializeField]
    private GameObject GO_button;
    /// <summary>
    /// The GO button has no EventTrigger, so only its Button and its tint change.
    /// </summary>
    private UnityEngine.UI.Button GO_button_B;

    [SerializeField]
    private GameObject PASS_button;
    private UnityEngine.UI.Button PASS_button_B;
    private UnityEngine.EventSystems.EventTrigger PASS_button_E;

    [SerializeField]
    private GameObject UnlockUp_button;
    private UnityEngine.UI.Button UnlockUp_button_B;
    private UnityEngine.EventSystems.EventTrigger UnlockUp_button_E;

    [SerializeField]
    private GameObject UP_button;
    private UnityEngine.UI.Button UP_button_B;
    private UnityEngine.EventSystems.EventTrigger UP_button_E;

    [SerializeField]
    private GameObject DOWN_button;
    private UnityEngine.UI.Button DOWN_button_B;
    private UnityEngine.EventSystems.EventTrigger DOWN_button_E;

    // Start is called before the first frame update
    void Start()
    {
        // GetComponent results are cached once here, and the Set helpers reuse them every step.
        GO_button_B = GO_button.GetComponent<UnityEngine.UI.Button>();
        PASS_button_B = PASS_button.GetComponent<UnityEngine.UI.Button>();
        PASS_button_E = PASS_button.GetComponent<UnityEngine.EventSystems.EventTrigger>();
        DOWN_button_B = DOWN_button.GetComponent<UnityEngine.UI.Button>();
        DOWN_button_E = DOWN_button.GetComponent<UnityEngine.EventSystems.EventTrigger>();
        UP_button_B = UP_button.GetComponent<UnityEngine.UI.Button>();
        UP_button_E = UP_button.GetComponent<UnityEngine.EventSystems.EventTrigger>();
        UnlockUp_button_B = UnlockUp_button.GetComponent<UnityEngine.UI.Button>();
        UnlockUp_button_E = UnlockUp_button.GetComponent<UnityEngine.EventSystems.EventTrigger>();
    }

    void FixedUpdate()
    {
        // PASS needs more concrete than the fix charge; a stock exactly equal to the charge keeps
        // it off.
        if(StageManager.now_concrete > StageManager.concrete_fixed_pay)
        {
            SetTruePassButton();
        }
        else
        {
            SetFalsePassButton();
        }

        // DOWN is offered only once now_height exceeds 3, and the draw case leaves this result in
        // place.
        if(StageManager.now_height > 3)
        {
            SetTrueDownButton();
        }
        else
        {
            SetFalseDownButton();
        }
        

        // Phases not listed keep the PASS and DOWN states set above.
        switch (phaseManager.Phase)
        {
            case "wait":
                SetFalseAll();
                break;
            case "start":
                // UP is not touched here, so it keeps the state it had before start.
                SetTrueClaneButton();
                SetFalsePassButton();
                SetFalseDownButton();
                SetFalseUnlockButton();
                break;
            case "draw":
                //ロック中なら表示する
                if(PlayManager.GetNowParts().GetComponent<Rigidbody2D>().constraints != RigidbodyConstraints2D.FreezeRotation)
                {
                    SetFalseUnlockButton();
                }
                else
                {
                    SetTrueUnlockButton();
                }


                // In draw, PASS also needs at least two parts and a previous part that is not
                // fully frozen (FreezeAll).
                if(StageManager.now_concrete > StageManager.concrete_fixed_pay && PlayManager.parts_number >= 2 &&
                    PlayManager.GetPreParts().GetComponent<Rigidbody2D>().constraints != RigidbodyConstraints2D.FreezeAll)
                {
                    SetTruePassButton();
                }
                else
                {
                    SetFalsePassButton();
                }

                SetTrueUpButton();
                SetTrueClaneButton();
                break;
            case "build":
                SetFalseAll();
                break;
            case "end":
                SetFalseAll();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Turns every button off; used by wait, build and end.
    /// </summary>
    private void SetFalseAll()
    {
        SetFalseClaneButton();
        SetFalsePassButton();
        SetFalseUnlockButton();
        SetFalseUpButton();
        SetFalseDownButton();
    }


    /// <summary>
    /// Each Set helper flips the Button and, where there is one, the EventTrigger together and sets
    /// the Image tint, so input and appearance stay in step.
    /// </summary>
    private void SetTrueClaneButton()
    {
        GO_button_B.enabled = true;
        GO_button.GetComponent<UnityEngine.UI.Image>().color = Color.white;
    }
    private void SetFalseClaneButton()
    {
        GO_button_B.enabled = false;
        GO_button.GetComponent<UnityEngine.UI.Image>().color = Color.gray;
    }

    private void SetTruePassButton()
    {
        PASS_button_B.enabled = true;
        PASS_button_E.enabled = true;
        PASS_button.GetComponent<UnityEngine.UI.Image>().color = Color.white;
    }
    private void SetFalsePassButton()
    {
        PASS_button_B.enabled = false;
        PASS_button_E.enabled = false;
        PASS_button.GetComponent<UnityEngine.UI.Image>().color = Color.gray;
    }

    private void SetTrueDownButton()
    {
        DOWN_button_B.enabled = true;
        DOWN_button_E.enabled = true;
        DOWN_button.GetComponent<UnityEngine.UI.Image>().color = Color.white;
    }
    private void SetFalseDownButton()
    {
        DOWN_button_B.enabled = false;
        DOWN_button_E.enabled = false;
        DOWN_button.GetComponent<UnityEngine.UI.Image>().color = Color.gray;
    }

    private void SetTrueUpButton()
    {
        UP_button_B.enabled = true;
        UP_button_E.enabled = true;
        UP_button.GetComponent<UnityEngine.UI.Image>().color = Color.white;
    }
    private void SetFalseUpButton()
    {
        UP_button_B.enabled = false;
        UP_button_E.enabled = false;
        UP_button.GetComponent<UnityEngine.UI.Image>().color = Color.gray;
    }

    private void SetTrueUnlockButton()
    {
        UnlockUp_button_B.enabled = true;
        UnlockUp_button_E.enabled = true;
        UnlockUp_button.GetComponent<UnityEngine.UI.Image>().color = Color.white;
    }
    private void SetFalseUnlockButton()
    {
        UnlockUp_button_B.enabled = false;
        UnlockUp_button_E.enabled = false;
        UnlockUp_button.GetComponent<UnityEngine.UI.Image>().color = Color.gray;
    }
}
