/*
 * Defines item config rows, compose recipes and resolve rewards as loaded from the "goods"
 * package, plus the per-type collection of owned items. ComposeConfig and GoodsTypeCollection
 * compute counts from the owned nodes on every read, so they reflect the current list without
 * caching.
 */
using System.Collections.Generic;

public enum GoodsType
{
    Equip = 1,
    Fragments,      // 碎片
    SoulStones,     // 灵魂石
    HeroCard,       // 英雄卡
    Consumable,     // 消耗品
    Box,            // 宝箱
}

// 品质，也是边框图片的后缀
public enum GoodsColor
{
    White = 1,
    Green,
    Blue,
    Purple,
    Orange,
}

public enum GoodsLocation
{
    Backpack = 1,
}

// 货币，取值为其物品ID
public enum MoneyType
{
    /// <summary>
    /// Values double as goods type IDs, so coin is item 1 and exp is item 6;
    /// AwardData.ConvertGoodsToMoney relies on this.
    /// </summary>
    coin = 1,
    gold,
    arena_coin,
    tower_coin,
    power,
    exp,
}

// 物品变化时，打开的界面刷新
public interface IGoodsModule
{
    void UpdateGoodsModule();
}

public class GoodsJsonData
{
    public List<GoodsConfig> rules;
}

[System.Serializable]
public class GoodsConfig
{
    public int id;
    public string name;
    public string desc;
    public string attr_desc;
    public int icon;
    public GoodsType type;
    public int subtype;
    public GoodsColor color;
    public int price;
    public int max_overlap;
    public List<int> attr_type = new List<int>();
    public List<int> attr_value = new List<int>();
    public int hero_tid;                // 专属英雄
    public int[] hero_type = new int[0];  // 适用职业，空为全部
    public int suit_id;
    public UIHandbook_WaysItem.Type[] query = new UIHandbook_WaysItem.Type[0];
    public int exp;                     // 作为升星材料的经验
    public int guard_exp;
    public int other_data;              // 英雄卡的英雄ID

    public bool FitForCareer(int career)
    {
        return hero_type.Length == 0 || System.Array.IndexOf(hero_type, career) >= 0;
    }

    public GoodsConfig Clone()
    {
        // Shallow copy: the attr lists and arrays stay shared with the original, so changing their
        // contents changes both.
        return (GoodsConfig)MemberwiseClone();
    }
}

public class ComposeJsonData
{
    public List<ComposeConfig> rules;
}

// 合成：用材料合成物品id
[System.Serializable]
public class ComposeConfig
{
    public int id;
    public int[] material_id;
    public int[] material_num;
    /// <summary>
    /// Filled by MyGoodsManager.Initialize, index for index with material_id, and null until then.
    /// </summary>
    public GoodsTypeCollection[] collections;

    // 现有材料可合成的数量
    public int max_count
    {
        get
        {
            // Starts at int.MaxValue so the first material sets the bound; a recipe with no
            // materials returns int.MaxValue.
            int count = int.MaxValue;
            for (int i = 0; i < collections.Length; ++i)
            {
                // Integer division per material, then the minimum over all: 7 owned needing 3
                // gives 2, and 10 owned needing 4 gives 2, so 2 crafts.
                count = System.Math.Min(count, collections[i] == null ? 0 : collections[i].Count / material_num[i]);
            }
            return count;
        }
    }
}

public class GoodsResolveJsonData
{
    public List<GoodsResolveConfig> rules;
}

// 分解所得，键为"强化,品质,部位,星级"
[System.Serializable]
public class GoodsResolveConfig
{
    public int stren;
    public GoodsColor color;
    public int subtype;
    public int star;
    public int coin;
    public int goods_tid;
    public int goods_num;
    public int guard_exp;
}

// "goods"配置包
public class GoodsConfigCollection
{
    public List<GoodsConfig> GoodsConfigList;
    public List<ComposeConfig> ComposeConfigList;
    public List<GoodsResolveConfig> GoodsResolveConfigList;
}

// 同一物品ID的全部物品（没有也存在）
public class GoodsTypeCollection : IGridDataHolder
{
    public GoodsConfig Config;
    public ComposeConfig ComposeConfig;
    public readonly LinkedList<GoodsNode> List = new LinkedList<GoodsNode>();

    public int Count
    {
        get
        {
            // Sums stack sizes, not nodes, so two stacks of 5 count as 10; the list is walked on
            // every read.
            int count = 0;
            foreach (GoodsNode node in List)
            {
                count += node.Number;
            }
            return count;
        }
    }
}
