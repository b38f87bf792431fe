/*
 * When its handler is called, sets the shared phaseManager.Choice to SaveDataDerete.
 */
using UnityEngine;

public class UI_config_deletedata : MonoBehaviour
{
    void Start()
    {
    }

    public void SetChoiceMessage()
    {
        phaseManager.Choice = "SaveDataDerete";
    }
}
