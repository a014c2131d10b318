/*
 * Holds the static paths, addresses and small settings the rest of the code reads. NativePath
 * builds the language's config folder and picks a resource base. URL loads
 * Resources/settings/url.json once, on first use of the type. SaveConfig keeps key-value strings
 * in memory and writes them to save_config.txt only on Save, and GameInfo holds the update state
 * that MyUpdateManager sets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;

/// <summary>Where packaged and downloaded resources are.</summary>
public static class NativePath
{
    /// <summary>The folder of the configuration tables of the language, under Resources and under the persistent data path.</summary>
    public static string Pkg_ConfigPath { get { return "config/" + Language + "/"; } }

    /// <summary>
    /// Read on each Pkg_ConfigPath access, but collections already cached by MyConfigManager keep
    /// their language.
    /// </summary>
    public static string Language { get; set; } = "cn";

    /// <summary>The base of a resource's address: the persistent data path once it is downloaded, else the CDN.</summary>
    public static string GetRealResPath(string path)
    {
        if (mySingleton<MyResourceManager>.Instance.IsPersistentPath(path))
            return "file://" + Application.persistentDataPath + "/";
        return URL.CDN_URL;
    }
}

/// <summary>The web addresses: read from the settings file Resources/settings/url.json.</summary>
public static class URL
{
    class UrlSettings
    {
        public string gateway;
        public string account;
        public string cdn;
        public string app;
        public string notice;
        public string platform_id;
    }

    /// <summary>
    /// Loaded on first use; a missing file gives settings whose fields are all null.
    /// </summary>
    static UrlSettings _settings;

    static UrlSettings Settings
    {
        get
        {
            if (_settings == null)
            {
                TextAsset asset = Resources.Load("settings/url") as TextAsset;
                _settings = asset == null ? new UrlSettings() : JsonMapper.ToObject<UrlSettings>(asset.text);
            }
            return _settings;
        }
    }

    /// <summary>
    /// Read once during type initialization, so later changes to the file are not seen.
    /// </summary>
    public static string APP_URL = Settings.app;
    public static string CDN_URL = Settings.cdn;
    public static string NoticeURL = Settings.notice;
    public static string PlatformID = Settings.platform_id;
    public static string GATEWAY_URL = Settings.gateway;
    public static string ACCOUNT_URL = Settings.account;

    public static string GetGateway()
    {
        return GATEWAY_URL;
    }
}

public enum UpDateType
{
    None,
    AppForceUpdate,
}

public static class GameInfo
{
    public static UpDateType UpType = UpDateType.None;
}

/// <summary>Key-value settings kept in a file under the persistent data path.</summary>
public static class SaveConfig
{
    /// <summary>
    /// Filled from the file on first access, then changed only in memory until Save.
    /// </summary>
    static Dictionary<string, string> _values;

    static string FilePath { get { return Path.Combine(Application.persistentDataPath, "save_config.txt"); } }

    static Dictionary<string, string> Values
    {
        get
        {
            if (_values == null)
            {
                _values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                {
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        // Each line is split at its first '='; a line without '=' or starting with
                        // it is skipped.
                        int index = line.IndexOf('=');
                        if (index > 0)
                            _values[line.Substring(0, index)] = Uri.UnescapeDataString(line.Substring(index + 1));
                    }
                }
            }
            return _values;
        }
    }

    /// <summary>
    /// A missing key leaves value as passed in, so the caller's value acts as the default.
    /// </summary>
    public static void Get(string key, ref string value)
    {
        string saved;
        if (Values.TryGetValue(key, out saved))
            value = saved;
    }

    public static void Set(string key, string value)
    {
        Values[key] = value;
    }

    /// <summary>
    /// Rewrites the whole file with one escaped line per key, storing null as empty, so '=' or line
    /// breaks in values survive.
    /// </summary>
    public static void Save()
    {
        List<string> lines = new List<string>();
        foreach (KeyValuePair<string, string> pair in Values)
            lines.Add(pair.Key + "=" + Uri.EscapeDataString(pair.Value ?? string.Empty));
        Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
        File.WriteAllLines(FilePath, lines);
    }
}

/// <summary>
/// Time is the device's UTC clock in Unix seconds, cast to int.
/// </summary>
public static class ServerTime
{
    /// <summary>Unix seconds.</summary>
    public static int Time { get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }
}

public static class myDebug
{
    public static void Log(string message)
    {
        Debug.Log(message);
    }

    /// <summary>Logs a protocol message: dir 1 sent, 2 received.</summary>
    public static void ProtoLog(int msgId, object message, int dir)
    {
        // Any dir other than 1 logs as received, and only the message's type name is written.
        Debug.Log((dir == 1 ? "send " : "recv ") + msgId + " " + (message == null ? "null" : message.GetType().Name));
    }
}
