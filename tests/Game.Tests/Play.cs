using System.IO;
using Umeng;
using UnityEngine;

// Plays the example's scenes as the program joins them, with the host's commands.
public static class Play
{
    // A fresh world with the persistent objects of "Loading" standing, then the scene.
    public static void Start(string scene, string prefsFile = null)
    {
        Engine.Reset();
        Analytics.Reports.Clear();
        PlayerData.MyArticle.Clear();
        Engine.UsePrefsFile(prefsFile);
        Scenes.Register();
        Engine.LoadScene("Loading");
        Engine.Frame();
        if (scene != "Loading")
        {
            Engine.LoadScene(scene);
            Engine.Frame();
        }
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Program.Run(command);
    }

    // Lets the line finish typing, then presses the dialog button.
    public static void Next(int lines = 1)
    {
        for (int i = 0; i < lines; i++)
            Run("wait 2.5", "send UIManager DialogInteractiveButton", "wait 0.02");
    }

    public static string TempFile()
    {
        return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    }

    public static UIManager UI
    {
        get { return UIManager.manager; }
    }

    public static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }
}
