/*
 * Sets the quit choice so UI_Function_choice shows the quit text and quits on yes.
 */
using UnityEngine;

public class UI_QuitGame : MonoBehaviour
{
    /// <summary>
    /// 確認メッセージ選択用
    /// </summary>
    public void SetChoiceMessage()
    {
        phaseManager.Choice = "QuitGame";
    }
}
