using System;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using tk2dRuntime.TileMap;
using UnityEngine;

public class MyLanguageManager:mySingleton<MyLanguageManager>
{

    Dictionary<string,string> _SystemTexts;

    public void InitSysText()
    {
        _SystemTexts = new Dictionary<string, string>();
        // The file holds one key=value entry per line.
        TextAsset lan = Resources.Load(NativePath.Pkg_ConfigPath+"language") as TextAsset;
        StringReader sr = new StringReader(lan.text);
        string line;
        while((line=sr.ReadLine()) != null)
        {
            // Lines without '=' are skipped. Only the first '=' splits the line, so "a=b=c" gives
            // key "a" and value "b=c".
            int index = line.IndexOf('=');
            if (index < 0)
                continue;
            string key = line.Substring(0,index);
            string value = line.Substring(index+1);
            // Add throws ArgumentException if a key repeats within this file.
            _SystemTexts.Add(key,value);
        }
    }

    public void AppendSysText()
    {
        string data = MyConfigManager.Instance.GetGameConfig("language");
        if(string.IsNullOrEmpty(data))
            return;
        StringReader sr = new StringReader(data);
        string line;
        while((line=sr.ReadLine()) != null)
        {
            int index = line.IndexOf('=');
            if (index < 0)
                continue;
            string key = line.Substring(0,index);
            string value = line.Substring(index+1);
            // The indexer overwrites, so these lines take precedence over the built-in file.
            _SystemTexts[key] = value;
        }
        MyConfigManager.Instance.UnloadGameConfig("language");
    }

    public string GetSysText(string key)
    {
        // Called before InitManagers: falls back to the "cn" language and loads the built-in file.
        if (_SystemTexts == null) {
            NativePath.Language = "cn";
            InitSysText ();
        }

        // An empty or unknown key gives string.Empty.
        if (!string.IsNullOrEmpty (key) && _SystemTexts.ContainsKey (key))
        {
            // Escapes are stored as text. Unescape turns, for example, backslash followed by n
            // into a newline.
            return System.Text.RegularExpressions.Regex.Unescape(_SystemTexts [key]);
        } 
        else
            return string.Empty;
    }

    public string[] GetSysTextArray(string key)
    {
        string[] array = null;
        string text = this.GetSysText (key);
        // Returns null, never an empty array, when the key is missing or its text is empty.
        if (!string.IsNullOrEmpty (text))
        {
            array = text.Split(',');
        }
        return array;
    }

    public string GetRandomText(string key)
    {
        string[] sentences = GetSysTextArray(key);
        if (sentences == null)
            return string.Empty;

        // The int Range excludes its maximum: for "a,b,c" the index is 0, 1 or 2.
        string txt = sentences[UnityEngine.Random.Range(0,sentences.Length)];
        
        return txt;
    }

    Dictionary<int,string> _ServerErrorTexts;
    public void InitServerErrors()
    {
        // Built once. If the "system" collection is missing, it stays null and the next call tries
        // again.
        if (_ServerErrorTexts == null)
        {
            SystemConfigCollection collction = MyConfigManager.Instance.GetCollection<SystemConfigCollection>("system");
            if (collction != null)
            {
                _ServerErrorTexts = new Dictionary<int, string>();
                int len = collction.SystemErrorList.Length;
                for(int i=0; i<len; i++)
                {
                    ServerErrorConfig sec = collction.SystemErrorList[i];
                    // A repeated id keeps the last desc.
                    _ServerErrorTexts[sec.id] = sec.desc;
                }
            }
            
        }
    }

    #region 服务器结果
    public string GetServerNotice(int key)
    {
        InitServerErrors();
        string text = string.Empty;
        if (_ServerErrorTexts != null && _ServerErrorTexts.TryGetValue(key, out text))
        {
            text = System.Text.RegularExpressions.Regex.Unescape(text);
        }
        // A failed TryGetValue leaves text null; ?? turns that into string.Empty.
        return text ?? string.Empty;
    }
    #endregion
    #region 客户端自己显示的返回值
    public string GetClientNotice(uint key)
    {
        return string.Empty;
    }
    #endregion
}
