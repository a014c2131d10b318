/*
 * Plain data types for hero and monster tables. Each wrapper holds its rows in a list named rules,
 * and HeroConfigCollection groups the three row lists. The row classes are Serializable, and
 * MonsterConfig and HeroBaseData implement IGridDataHolder so they can be handed to grid items.
 */
using System.Collections.Generic;

/// <summary>
/// Numbering starts at 1, so White is 1 and Orange is 5; a default value of 0 matches no member.
/// </summary>
public enum HeroColor
{
    White = 1,
    Green,
    Blue,
    Purple,
    Orange,
}

public class GlobalConfig
{
    /// <summary>
    /// Each member takes the numeric value of the AttributeID of the same name, so casting between
    /// the two enums keeps the attribute.
    /// </summary>
    public enum HeroAttType
    {
        Hp = AttributeID.Hp,
        PhyAttack = AttributeID.PhyAttack,
        PhyDef = AttributeID.PhyDef,
        MagDef = AttributeID.MagDef,
        PhyBreak = AttributeID.PhyBreak,
        MagBreak = AttributeID.MagBreak,
        Crit = AttributeID.Crit,
        CritAvoid = AttributeID.CritAvoid,
        Dodge = AttributeID.Dodge,
        HIT = AttributeID.HIT,
        HpRecover = AttributeID.HpRecover,
        EnergyRecover = AttributeID.EnergyRecover,
    }
}

public class HeroJsonData
{
    public List<HeroConfig> rules;
}

[System.Serializable]
public class HeroConfig
{
    public int id;
    public string name;
    public int icon;
    public HeroColor color;
    public int cicon;               // 职业
    public string desc;
    public string desc2;
    public int ravity;              // 稀有度
    public int star;                // 初始星级
    public int star_goods;          // 升星用的灵魂石
    public int[] materials;         // 每星所需灵魂石
    public int[] skills;
    public int hp;
    public int phy_att;
    public int phy_def;
    public int mag_def;
    public int phy_break;
    public int mag_break;
    public int crit;
    public int crit_avoid;
    public int dodge;
    public int hit;
    public int hp_recover;
    public int energy_recover;
    public string effect_id;
    public int row;
    public int seq;
}

public class HeroGrowthJsonData
{
    public List<HeroGrowthConfig> rules;
}

// 升到下一级所需经验
[System.Serializable]
public class HeroGrowthConfig
{
    public HeroColor color;
    public int level;
    public int exp;
}

public class MonsterJsonData
{
    public List<MonsterConfig> rules;
}

[System.Serializable]
public class MonsterConfig : IGridDataHolder
{
    public int id;
    public int icon;
    public string effect_id;
    public int boss_type;
    public int hp;
    public int phy_att;
    /// <summary>
    /// Monsters carry mag_att, which HeroConfig has no field for, and they lack hero-only fields
    /// such as the recover stats.
    /// </summary>
    public int mag_att;
    public int phy_def;
    public int mag_def;
    public int phy_break;
    public int mag_break;
    public int crit;
    public int crit_avoid;
    public int dodge;
    public int hit;
    public int[] skills;
}

// "hero"配置包
public class HeroConfigCollection
{
    public List<HeroConfig> HeroConfigList;
    public List<HeroGrowthConfig> HeroGrowthConfigList;
    public List<MonsterConfig> MonsterConfigList;
}

// 英雄的简要数据（别人的英雄）
public class HeroBaseData : IGridDataHolder
{
    public int id;
    public int tid;
    public HeroColor color;
    public int level;
    public int star;
    /// <summary>
    /// Holds the full config row beside the per-instance level, color and star.
    /// </summary>
    public HeroConfig config;
}
