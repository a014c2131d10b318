/*
 * Builds the URL of each unit's bundle from its id and loads it through one shared
 * BundleLoaderBase, calling back with a new UnitResource. Separately, it creates a unit as an
 * object with a Hero component and an Animation child holding BoneAnimation and MeshRenderer.
 */
using Misc.Networking.Rpc;
using SmoothMoves;
using UnityEngine;

public delegate void AssetBundleLoadCallBack(UnitResource resource);

/// <summary>What a unit's bundle gave: its art, which does not exist here.</summary>
public class UnitResource
{
}

/// <summary>
/// 单位工厂：每个英雄的动画在资源包units/&lt;id&gt;.unity3d里，下载过的留在缓存中；单位是带Hero的对象，动画在其BoneAnimation子对象上
/// </summary>
public class UnitFactory : mySingleton<UnitFactory>
{
    readonly BundleLoaderBase _loader = new BundleLoaderBase { Connector = mySingleton<MyHttpConnector>.Instance.NativeConnector };

    /// <summary>
    /// For example, id 12 gives units/12.unity3d, prefixed by what NativePath.GetRealResPath
    /// returns for that path.
    /// </summary>
    static string BundleUrl(int id)
    {
        string path = "units/" + id + ".unity3d";
        return NativePath.GetRealResPath(path) + path;
    }

    /// <summary>
    /// Asks the loader about the same URL that AssetBundleDownload loads, so both agree on what
    /// counts as cached.
    /// </summary>
    public bool IsCache(int id)
    {
        return _loader.HasLoaded(BundleUrl(id));
    }

    public void AssetBundleDownload(int id, GameUtility.AssetBundleType type, AssetBundleLoadCallBack callback)
    {
        _loader.Load(BundleUrl(id), result => callback(new UnitResource()));
    }

    // the unit and its animation object
    public GameObject CreateUnitAnim(int id)
    {
        GameObject go = new GameObject("Unit" + id);
        go.AddComponent<Hero>().id = id;
        GameObject anim = new GameObject("Animation");
        anim.AddComponent<BoneAnimation>();
        anim.AddComponent<MeshRenderer>();
        anim.transform.parent = go.transform;
        return go;
    }

    public void DestroyUnitAnim(GameObject go, int id)
    {
        // Destroying the root also destroys its Animation child.
        Object.Destroy(go);
    }
}
