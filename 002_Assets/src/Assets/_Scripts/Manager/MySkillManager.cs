/*
 * Links each skill level row to its skill config from the "skill" package and indexes the rows by
 * level ID for lookup.
 */
using System.Collections.Generic;

/// <summary>
/// 技能：技能配置（图标、名字、描述）和技能等级配置（描述里{0}..的参数tips），按技能等级ID查
/// </summary>
public class MySkillManager : mySingleton<MySkillManager>
{
    private readonly Dictionary<int, SkillLvConfigInfo> _skills = new Dictionary<int, SkillLvConfigInfo>();

    public void Initialize()
    {
        SkillConfigCollection cells = mySingleton<MyConfigManager>.Instance.GetCollection<SkillConfigCollection>("skill");
        Dictionary<int, SkillConfig> configs = new Dictionary<int, SkillConfig>();
        // A later row with the same ID overwrites an earlier one.
        cells.SkillConfigList.ForEach(config => configs[config.id] = config);
        foreach (SkillLvConfigInfo info in cells.SkillLvConfigList)
        {
            // A level row whose skill_id has no skill config makes the indexer throw
            // KeyNotFoundException, which stops Initialize.
            info.config = configs[info.skill_id];
            _skills[info.id] = info;
        }
    }

    public SkillLvConfigInfo GetSkillConfig(int id)
    {
        SkillLvConfigInfo info;
        _skills.TryGetValue(id, out info);
        return info;
    }
}

[System.Serializable]
public class SkillConfig
{
    public int id;
    public int icon;
    public string name;
    public string brief;
    public string desc;     // {0}..为tips的参数，{L}为等级
}

// 技能的一个等级
[System.Serializable]
public class SkillLvConfigInfo : IGridDataHolder
{
    /// <summary>
    /// The level-row ID used as the lookup key; skill_id points to the shared SkillConfig.
    /// </summary>
    public int id;
    public int skill_id;
    public int lv;
    public int player_lv;   // 所需玩家等级
    public string tips;     // "[a,b,...]"
    /// <summary>
    /// Filled by MySkillManager.Initialize from skill_id.
    /// </summary>
    public SkillConfig config;
}

public class SkillJsonData
{
    public List<SkillConfig> rules;
}

public class SkillLvJsonData
{
    public List<SkillLvConfigInfo> rules;
}

// "skill"配置包
public class SkillConfigCollection
{
    public List<SkillConfig> SkillConfigList;
    public List<SkillLvConfigInfo> SkillLvConfigList;
}
