/*
 * Watches an InControl action bound by default to D-pad down and F5 and, on each press, saves a
 * PNG screenshot under Aer/Screenshots in the user's Documents folder, creating the folder when
 * needed.
 */
using System;
using System.IO;
using WelviDex.Logger;
using InControl;
using UnityEngine;

public class IngameScreenshotter : Singleton<IngameScreenshotter>
{
    private IngameScreenShotterActionSet actionSet;

    public string FileName
    {
        get
        {
            // The name holds the screen size and the local time to the second, for example
            // screen_1920x1080_ followed by the timestamp.
            return string.Format("screen_{0}x{1}_{2:yyyy-MM-dd_HH-mm-ss}.png", Screen.width, Screen.height, DateTime.Now);
        }
    }

    private void Start()
    {
        actionSet = new IngameScreenShotterActionSet();
        actionSet.TakeScreenshot.AddDefaultBinding(InputControlType.DPadDown);
        actionSet.TakeScreenshot.AddDefaultBinding(Key.F5);
        WelviDex.Logger.Logger.Log("Screenshotter running...");
    }

    /// <summary>
    /// WasPressed fires once per press, so holding the button takes a single shot.
    /// </summary>
    public void Update()
    {
        if (actionSet.TakeScreenshot.WasPressed)
        {
            TakeScreenshot();
        }
    }

    private void TakeScreenshot()
    {
        // Saves under the user's Documents folder in Aer/Screenshots. The folder is created on
        // first use, so the Documents folder is taken even before it exists.
        string path = Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments, Environment.SpecialFolderOption.DoNotVerify), new[] { "Aer", "Screenshots", FileName });
        string directoryName = Path.GetDirectoryName(path);
        if (!Directory.Exists(directoryName))
        {
            Directory.CreateDirectory(directoryName);
        }
        // A super-size factor of 1 captures at the current screen resolution, matching the size
        // written into the name.
        Application.CaptureScreenshot(path, 1);
        WelviDex.Logger.Logger.Log("Saved screenshot to " + path);
    }

    /// <summary>
    /// Folds Path.Combine over the pieces in order, joining each onto the result so far.
    /// </summary>
    private string Combine(string basePath, params string[] paths)
    {
        foreach (string path in paths)
            basePath = Path.Combine(basePath, path);
        return basePath;
    }

    private class IngameScreenShotterActionSet : PlayerActionSet
    {
        public IngameScreenShotterActionSet()
        {
            TakeScreenshot = CreatePlayerAction("TakeScreenshot");
        }

        public PlayerAction TakeScreenshot { get; private set; }
    }
}
