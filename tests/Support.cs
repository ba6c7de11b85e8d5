using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Boots a scene the way the example does, in a fresh data folder, with the output kept quiet.
static class Support
{
    public static string Boot(int scene, string dataPath = null)
    {
        dataPath ??= Directory.CreateTempSubdirectory("game").FullName;
        Application.persistentDataPath = dataPath;
        Application.platform = RuntimePlatform.LinuxPlayer;
        Player.Echo = false;
        Scenes.Register();
        Player.Boot(scene);
        return dataPath;
    }

    public static void Run(params string[] lines)
    {
        foreach (string line in lines)
            Program.Step(line);
    }

    // The output lines without their time stamps.
    public static string[] Lines()
    {
        return Player.Output.Select(l => l.Substring(l.IndexOf(' ') + 1)).ToArray();
    }

    // The one save file in the data folder.
    public static string SaveFile(string dataPath)
    {
        return Directory.GetFiles(dataPath, "*.dat").Single();
    }

    public static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}
