/*
 * Loads a sound bundle by name and plays its clip on one AudioSource. The source is created on the
 * first completed load, kept across scene loads, and reused by every later load, so each new clip
 * replaces the one playing. MuteSound mutes the current source and is applied to each later clip.
 * MuteSE only stores its flag.
 */
using System;
using Misc.Networking.Rpc;
using UnityEngine;

public enum SoundType
{
    Bgm,
}

/// <summary>Plays sounds downloaded as bundles (sounds/NAME.unity3d) on one kept audio source; SE and music can be muted apart.</summary>
public class MySoundManager : mySingleton<MySoundManager>
{
    AudioSource _bgm;
    BundleLoaderBase _loader = new BundleLoaderBase() { Connector = mySingleton<MyHttpConnector>.Instance.NativeConnector };

    public bool IsMuteSE { get; private set; }
    public bool IsMuteSound { get; private set; }

    public void AssetBundleDownload(string name, Action<AudioClip> callback, SoundType type, bool loop)
    {
        string path = "sounds/" + name + ".unity3d";
        _loader.Load(NativePath.GetRealResPath(path) + path, delegate (object result) {
            if (_bgm == null) {
                GameObject go = new GameObject("MySoundManager");
                UnityEngine.Object.DontDestroyOnLoad(go);
                _bgm = go.AddComponent<AudioSource>();
            }
            // The clip is looked up in the bundle under the same name that built the path, so a
            // bundle must hold an AudioClip asset of that name.
            _bgm.clip = (result as AsyncToken).Response.assetBundle.Load(name, typeof(AudioClip)) as AudioClip;
            _bgm.loop = loop;
            _bgm.mute = IsMuteSound;
            _bgm.Play();
            if (callback != null)
                callback(_bgm.clip);
        });
    }

    public void MuteSE(bool mute)
    {
        IsMuteSE = mute;
    }

    public void MuteSound(bool mute)
    {
        IsMuteSound = mute;
        if (_bgm != null)
            _bgm.mute = mute;
    }
}
