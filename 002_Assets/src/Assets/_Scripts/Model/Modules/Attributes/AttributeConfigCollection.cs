/*
 * Holds the "attribute" configuration lists and the attribute ID and type enums; AttributeID
 * values run from 1 to 12 after None.
 */
using System.Collections.Generic;

// "attribute"配置包
public class AttributeConfigCollection
{
    public List<AttributeNode> AttrubuteNodeList;
    public List<StrengthenNode> StrengthenNodeList;
    public List<GoodsUpgradeConfig> GoodsUpgradeConfigList;
    public List<SuitConfig> SuitConfigList;
}

// 属性ID，与GlobalConfig.HeroAttType取值相同；0为空
public enum AttributeID
{
    None = 0,
    Hp,
    PhyAttack,
    PhyDef,
    MagDef,
    PhyBreak,
    MagBreak,
    Crit,
    CritAvoid,
    Dodge,
    HIT,
    HpRecover,
    EnergyRecover,
}

// AttributeNode.type
public enum AttributeType
{
    /// <summary>
    /// Percent is the only type named here.
    /// </summary>
    Percent = 1,
}
