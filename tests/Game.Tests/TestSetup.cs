using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;

// Before any test: the engine reads this checkout's Assets folder and keeps what the game saves and
// "downloads" in a fresh folder, where one downloaded resource and one language config already lie.
static class TestSetup
{
    public const string DownloadedResource = "textures/battlefailed/1.unity3d";
    public const string OverriddenKey = "system_close";
    public const string OverriddenText = "关闭窗口";

    /// <summary>
    /// Runs once when the test assembly loads, before any test class is constructed.
    /// </summary>
    [ModuleInitializer]
    internal static void Init()
    {
        DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
        // Walks up from the build output to the folder holding Game.csproj. If none exists, Parent
        // becomes null at the root and the loop throws.
        while (!File.Exists(Path.Combine(dir.FullName, "Game.csproj")))
            dir = dir.Parent;
        Application.dataPath = Path.Combine(dir.FullName, "002_Assets", "src", "Assets");
        // A new GUID folder per run keeps saves and config from earlier runs out of this one.
        string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Application.persistentDataPath = data;
        Directory.CreateDirectory(Path.Combine(data, "config/cn/system"));
        File.WriteAllText(Path.Combine(data, "config/cn/system/resource.json"),
            "{\"rules\":[{\"path\":\"" + DownloadedResource + "\",\"version\":\"3\"}]}");
        File.WriteAllText(Path.Combine(data, "config/cn/language.txt"), OverriddenKey + "=" + OverriddenText + "\n");
        // The server error table is copied next to the written configs, so the config folder holds
        // it as well.
        File.Copy(Path.Combine(Application.dataPath, "Resources/config/cn/system/server_error.json"),
            Path.Combine(data, "config/cn/system/server_error.json"));
    }
}
