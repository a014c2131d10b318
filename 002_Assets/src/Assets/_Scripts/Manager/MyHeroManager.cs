/*
 * Creates one HeroInfo per hero config at Initialize and later attaches server hero data to it by
 * template ID, so every configured hero exists whether owned or not. It also keeps a formation per
 * battle type, plus growth and monster configs keyed for lookup.
 */
using System.Collections.Generic;

/// <summary>
/// 英雄：每个英雄配置一个HeroInfo（未拥有时heroData为null），英雄ID即其配置ID；阵型；成长和怪物配置
/// </summary>
public class MyHeroManager : mySingleton<MyHeroManager>
{
    private readonly Dictionary<int, HeroConfig> _configs = new Dictionary<int, HeroConfig>();
    private readonly Dictionary<int, HeroInfo> _heroes = new Dictionary<int, HeroInfo>();
    private readonly Dictionary<int, HeroGrowthConfig> _growth = new Dictionary<int, HeroGrowthConfig>();
    private readonly Dictionary<BattleType, int[]> _formations = new Dictionary<BattleType, int[]>();

    public readonly Dictionary<int, MonsterConfig> MonsterConfigMap = new Dictionary<int, MonsterConfig>();

    public void Initialize()
    {
        HeroConfigCollection cells = mySingleton<MyConfigManager>.Instance.GetCollection<HeroConfigCollection>("hero");
        foreach (HeroConfig config in cells.HeroConfigList)
        {
            _configs[config.id] = config;
            _heroes[config.id] = new HeroInfo { id = config.id, heroConfig = config };
        }
        foreach (HeroGrowthConfig config in cells.HeroGrowthConfigList)
        {
            // Composite key color*1000+level, e.g. color 3 at level 25 gives 3025; keys stay
            // unique only while levels stay below 1000.
            _growth[(int)config.color * 1000 + config.level] = config;
        }
        foreach (MonsterConfig config in cells.MonsterConfigList)
        {
            MonsterConfigMap[config.id] = config;
        }
    }

    public void SetHeroList(List<proto.p_hero> list)
    {
        foreach (proto.p_hero hero in list)
        {
            HeroInfo info = getHeroInfo(hero.hero_tid);
            // Server heroes whose template is not configured are skipped.
            if (info != null)
            {
                info.heroData = hero;
                info.SetHeroDirty();
                info.SetEquipDirty();
            }
        }
    }

    public HeroInfo getHeroInfo(int heroId)
    {
        HeroInfo info;
        _heroes.TryGetValue(heroId, out info);
        return info;
    }

    public HeroConfig GetHeroConfig(int tid)
    {
        HeroConfig config;
        _configs.TryGetValue(tid, out config);
        return config;
    }

    /// <summary>
    /// Returns the live dictionary, so callers see and can change the manager's own entries.
    /// </summary>
    public Dictionary<int, HeroInfo> GetHeroList()
    {
        return _heroes;
    }

    public int[] GetFormation(BattleType type)
    {
        int[] heroes;
        // An unset battle type yields a fresh empty array rather than null.
        return _formations.TryGetValue(type, out heroes) ? heroes : new int[0];
    }

    public void SetHeroFormation(BattleType type, int[] heroes)
    {
        // Stores the caller's array itself, not a copy.
        _formations[type] = heroes;
    }

    public HeroGrowthConfig GetGrowthConfig(HeroColor color, int level)
    {
        HeroGrowthConfig config;
        _growth.TryGetValue((int)color * 1000 + level, out config);
        return config;
    }
}
