using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the player's game as a new process would and drives it with the player's commands.</summary>
static class Game
{
    public static string SavePath { get { return XMLManager.PathForExternalFile("userInfo.xml"); } }

    /// <summary>Ends the last run; without a save unless one is written first.</summary>
    public static void Start(SystemLanguage language = SystemLanguage.English, string save = null)
    {
        PlayerLoop.Quit();
        File.Delete(SavePath);
        if (save != null) File.WriteAllText(SavePath, save);
        Application.systemLanguage = language;
        Player.Start();
    }

    /// <summary>Quits and starts again with the data the last run saved.</summary>
    public static void Restart()
    {
        PlayerLoop.Quit();
        Player.Start();
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands) Player.Run(command);
    }

    public static T Get<T>(string path)
    {
        GameObject go = GameObject.Find(path);
        Assert.True(go != null, "no active object " + path);
        return go.GetComponent<T>();
    }

    public static string Text(string path) { return Get<Text>(path).text; }

    public static bool Active(string path) { return GameObject.Find(path) != null; }

    public static UserInfo User { get { return UserInfoManager.GetInstance().GetUserInfo(); } }
}
