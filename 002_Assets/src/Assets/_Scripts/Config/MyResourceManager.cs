/*
 * Keeps a path-to-version map of local resources and holds two sprite atlases that are set from
 * outside. Initialize reads the "system" config collection and copies each resource entry into the
 * map. IsPersistentPath only checks whether a path has an entry. The atlas getters hand back
 * whichever atlas field was stored, and they return null until the matching setter has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MyResourceManager : mySingleton<MyResourceManager>
{
    /// <summary>
    /// 物品图片
    /// </summary>
    tk2dSpriteCollectionData _atlas_icon = null;

    /// <summary>
    /// 人物头像图片
    /// </summary>
    tk2dSpriteCollectionData _atlas_art_mini = null;

	// 玩家本地资源信息
    public Dictionary<string,string> resDic = new Dictionary<string, string>();
	
	
    public void Initialize()
    {
        SystemConfigCollection sysCfgs = MyConfigManager.Instance.GetCollection<SystemConfigCollection>("system");
        InitResConfig(sysCfgs);
    }

	public void InitResConfig(SystemConfigCollection collection)
	{
		foreach(ResourceData item in collection.ResourceVersionList)
		{
            // Indexer assignment lets a repeated path overwrite the earlier version instead of
            // throwing.
            resDic[item.path] = item.version;
        }
	}

    public bool IsPersistentPath(string key)
    {
        // Only key presence counts here; the stored version string is not compared.
        return resDic.ContainsKey(key);
    }

    public void SetIconAtlas(tk2dSpriteCollectionData atlas)
    {
        _atlas_icon = atlas;
    }
    public void SetArtMini(tk2dSpriteCollectionData atlas)
    {
        _atlas_art_mini = atlas;
    }
    public tk2dSpriteCollectionData GetGoodsAtlas()
    {
        return _atlas_icon;
    }
    public tk2dSpriteCollectionData GetHeroHeadAtlas()
    {
        return _atlas_icon;
    }
    public tk2dSpriteCollectionData GetArtMiniAtlas()
    {
        return _atlas_art_mini;
    }
    public tk2dSpriteCollectionData GetSkillAtlas()
    {
        return _atlas_icon;
    }
    public tk2dSpriteCollectionData GetGuildIcon()
    {
		return _atlas_icon;
    }
}

public class ResourceList
{
	public List<ResourceData> rules;
}

[System.Serializable]
public class ResourceData
{
	public string path;
	public string version;
}
