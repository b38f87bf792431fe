// The example does the engine's part and no more: it builds the objects the first scene holds,
// then, given a share code, the request screen's objects, and prints the stage the game set.
// Usage: dotnet run --project example -- "<share code>"   (no code: the first tutorial stage)
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

static class Program
{
    static int Main(string[] args)
    {
        // The first scene: the persistent managers, the camera, and the stage sheet asset handed to UIManager.
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        new GameObject("SaveDataManager").AddComponent<SaveDataManager>();
        new GameObject("StageManager").AddComponent<StageManager>();
        new GameObject("PlayManager").AddComponent<PlayManager>();
        new GameObject("phaseManager").AddComponent<phaseManager>();
        new GameObject("TouchManager").AddComponent<TouchManager>();
        var audio = new GameObject("AudioManager");
        audio.AddComponent<AudioSource>();
        audio.AddComponent<AudioManager>();
        new GameObject("configManager").AddComponent<configManager>().audioMixer = new AudioMixer();
        var sheets = ScriptableObject.CreateInstance<Entity_ixbero_word>();
        JsonUtility.FromJsonOverwrite(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Entity_ixbero_word.json")), sheets);
        new GameObject("UIManager").AddComponent<UIManager>().entity_Ixbero_Word = sheets;
        Host.Step(0.02f);

        if (args.Length == 0)
        {
            // As the tutorial menu opens its first stage.
            UIManager.SetUIStageSheetName("practice");
            UIManager.SetUIStage("Tutorial");
            UIManager.SetStageSetting(0);
        }
        else
        {
            // The request screen: the pasted code, the Go button's image and the select button.
            var screen = new GameObject("UI_Request_input");
            screen.SetActive(false);
            var input = screen.AddComponent<UI_Request_input>();
            var field = new GameObject("pass_text_InputField").AddComponent<InputField>();
            typeof(UI_Request_input).GetField("pass_text_InputField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(input, field);
            input.Go_button_object = new GameObject("GO_Button");
            input.Go_button_object.AddComponent<Image>();
            input.select_button_object = new GameObject("select_Button");
            var select = input.select_button_object.AddComponent<Button>();
            select.onClick.AddListener(input.SetStage);
            screen.SetActive(true);
            Host.Step(0.02f);

            field.text = args[0];
            input.TextUpdate();
            if (!select.interactable)
            {
                Console.WriteLine("The code was not accepted: the Go button stayed disabled.");
                Console.WriteLine("Message: " + phaseManager.message);
                return 1;
            }
            select.onClick.Invoke();
        }

        Console.WriteLine("Word:          " + StageManager.stage_name);
        Console.WriteLine("Formal name:   " + StageManager.stage_formal_name);
        Console.WriteLine("Sponsor:       " + StageManager.sponsor_name);
        Console.WriteLine("Description:   " + StageManager.stage_description);
        Console.WriteLine("Level:         " + StageManager.stage_moji_level);
        Console.WriteLine("Difficulty:    " + StageManager.GetDifficultyDisplay(StageManager.stage_difficulty));
        Console.WriteLine("Target height: " + StageManager.GetHeightDisplay(StageManager.target_height) + "m");
        Console.WriteLine("Concrete:      " + StageManager.now_concrete);
        Console.WriteLine("Share text:    " + PlayManager.GetShareMessage());
        Console.WriteLine("Share code:    " + PlayManager.GetPassword());
        return 0;
    }
}
