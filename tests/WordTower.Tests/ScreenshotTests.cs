/*
 * Checks that the screenshot button creates its folder and saves exactly one capture there,
 * playing one sound. The working directory is process-wide, so it is pointed at dataFolder for the
 * test and restored in finally.
 */
using System.IO;
using UnityEngine;

/// <summary>A screenshot goes into the folder made for it.</summary>
public class ScreenshotTests : GameTest
{
    [Fact]
    public void A_capture_is_saved_into_the_folder_it_creates()
    {
        string before = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(dataFolder);
        try
        {
            GameObject button = Make("screenshot", typeof(AudioSource), typeof(UI_Menu_screenshot));
            Host.Step(0.1f);
            button.GetComponent<UI_Menu_screenshot>().SetCapture();
            // Because the current directory is dataFolder, the capture folder is looked for inside
            // it. One capture must leave exactly one file matching Ixbero_*.png.
            Assert.Single(Directory.GetFiles(Path.Combine(dataFolder, "Ixbero_screenshot"), "Ixbero_*.png"));
            Assert.Single(button.GetComponent<AudioSource>().plays);
        }
        finally
        {
            Directory.SetCurrentDirectory(before);
        }
    }
}
