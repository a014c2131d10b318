/*
 * Gates UI sub-features by player level using the "game" config's feature rules, and fires
 * tutorial events when a level change crosses a rule's level. A UI and sub pair with no rule
 * counts as enabled.
 */
using System.Collections.Generic;

/// <summary>
/// 功能开放：界面的子功能到了开放等级才可用（没有配置的总是可用）
/// </summary>
public class MyFeatureManager : mySingleton<MyFeatureManager>
{
    public bool CheckFeatureEnabled(UIConfig ui, int sub)
    {
        foreach (FeatureConfig config in mySingleton<MyConfigManager>.Instance.GetCollection<GameConfigCollection>("game").FeatureConfigList)
        {
            // The first matching rule decides; e.g. with a rule at level 10, a player at level 9
            // gets false.
            if (config.ui == ui && config.sub == sub)
                return mySingleton<PlayerInfo>.Instance.level >= config.level;
        }
        return true;
    }

    /// <summary>A player change: the features that the new level opens start their guides.</summary>
    public void UpdateLevel(int oldLevel, int level)
    {
        foreach (FeatureConfig config in mySingleton<MyConfigManager>.Instance.GetCollection<GameConfigCollection>("game").FeatureConfigList)
            if (config.level > oldLevel && config.level <= level)
                mySingleton<MyTutorialManager>.Instance.SendEvent(TutorialEventType.FeatureEnabled, config.id);
    }
}

// 铁匠铺的子功能（ui_Blacksmith的sub）
public enum EquipAction
{
    Strengthen,
    Evolution,
    Resolve,
}

public class FeatureJsonData
{
    public List<FeatureConfig> rules;
}

public class FeatureConfig
{
    public int id;
    public UIConfig ui;
    public int sub;
    public int level;
}
