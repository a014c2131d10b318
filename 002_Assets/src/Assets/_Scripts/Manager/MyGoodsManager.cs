/*
 * Builds one collection per configured type from the "goods" package. On each server goods list,
 * it rebuilds every owned item as a GoodsNode, indexed by item ID and also under its type's
 * collection. Initialize must run before SetGoodsList, since nodes only join collections whose
 * type was configured. Lookups return null or zero for unknown IDs. After the first list,
 * equipment IDs missing from the previous list are remembered as new.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 物品：配置（物品、合成、分解）和玩家的全部物品（含已装备的），按物品ID归类
/// </summary>
public class MyGoodsManager : mySingleton<MyGoodsManager>
{
    /// <summary>
    /// Keyed by goods type ID, with one entry per configured type that stays even when the player
    /// owns none.
    /// </summary>
    private readonly Dictionary<int, GoodsTypeCollection> _collections = new Dictionary<int, GoodsTypeCollection>();
    /// <summary>
    /// Maps a material type ID to the recipe using it; if two recipes share a material, the later
    /// one in the config wins.
    /// </summary>
    private readonly Dictionary<int, ComposeConfig> _composeByMaterial = new Dictionary<int, ComposeConfig>();
    private readonly Dictionary<int, GoodsNode> _goods = new Dictionary<int, GoodsNode>();
    /// <summary>
    /// Item IDs, not type IDs; nothing in this class removes them.
    /// </summary>
    private readonly List<int> _newEquips = new List<int>();
    /// <summary>
    /// False until the first SetGoodsList, so items in the first list received are never marked
    /// new.
    /// </summary>
    private bool _loaded;

    public readonly Dictionary<string, GoodsResolveConfig> GoodsResolveList = new Dictionary<string, GoodsResolveConfig>();

    public void Initialize()
    {
        GoodsConfigCollection cells = mySingleton<MyConfigManager>.Instance.GetCollection<GoodsConfigCollection>("goods");
        foreach (GoodsConfig config in cells.GoodsConfigList)
        {
            _collections[config.id] = new GoodsTypeCollection { Config = config };
        }
        foreach (ComposeConfig config in cells.ComposeConfigList)
        {
            // Slots line up with material_id; a material whose type is not configured leaves a
            // null slot, which max_count treats as none owned.
            config.collections = Array.ConvertAll(config.material_id, GetCollection);
            // The product type must be configured, since GetCollection returns null for unknown
            // IDs.
            GetCollection(config.id).ComposeConfig = config;
            foreach (int id in config.material_id)
            {
                _composeByMaterial[id] = config;
            }
        }
        foreach (GoodsResolveConfig config in cells.GoodsResolveConfigList)
        {
            // Key order is stren, color, subtype, star, with color as its number; e.g. strengthen
            // 3, Blue, subtype 2, star 1 gives "3,3,2,1".
            GoodsResolveList[string.Format("{0},{1},{2},{3}", config.stren, (int)config.color, config.subtype, config.star)] = config;
        }
    }

    // 服务器的物品列表；首次之后新出现的装备标为新
    public void SetGoodsList(List<proto.p_goods_goods_info> list)
    {
        // Copies the previous item IDs before clearing, so new items can be detected.
        Dictionary<int, GoodsNode> old = new Dictionary<int, GoodsNode>(_goods);
        _goods.Clear();
        foreach (GoodsTypeCollection collection in _collections.Values)
        {
            collection.List.Clear();
        }
        foreach (proto.p_goods_goods_info info in list)
        {
            GoodsTypeCollection collection = GetCollection(info.goods_tid);
            // Items of an unconfigured type still get a node with a null Config, reachable through
            // Get and ForEach, but they belong to no collection.
            GoodsNode node = new GoodsNode().Init(info.id, info.goods_tid, info.num, info.strengthen, info.star, info.exp, collection == null ? null : collection.Config, info.hero_id);
            _goods[info.id] = node;
            if (collection != null)
            {
                collection.List.AddLast(node);
                if (_loaded && !old.ContainsKey(info.id) && node.Config.type == GoodsType.Equip)
                {
                    _newEquips.Add(info.id);
                }
            }
        }
        _loaded = true;
    }

    // 当前层上的物品界面刷新
    public void UpdateGoodsModules()
    {
        UIControl control = mySingleton<MyUIManager>.Instance.UI_Control;
        if (control != null && control.CurrentLayer != null)
        {
            foreach (UIBase ui in control.CurrentLayer.GetUIList())
            {
                if (ui is IGoodsModule)
                {
                    (ui as IGoodsModule).UpdateGoodsModule();
                }
            }
        }
    }

    public void ForEach(Action<GoodsNode> action)
    {
        foreach (GoodsNode node in _goods.Values)
        {
            action(node);
        }
    }

    public void ForEachCollections(Action<GoodsTypeCollection> action)
    {
        foreach (GoodsTypeCollection collection in _collections.Values)
        {
            action(collection);
        }
    }

    public GoodsNode Get(int goodsId)
    {
        GoodsNode node;
        _goods.TryGetValue(goodsId, out node);
        return node;
    }

    public GoodsTypeCollection GetCollection(int typeId)
    {
        GoodsTypeCollection collection;
        _collections.TryGetValue(typeId, out collection);
        return collection;
    }

    public int GetCountByTypeID(int typeId)
    {
        GoodsTypeCollection collection = GetCollection(typeId);
        return collection == null ? 0 : collection.Count;
    }

    public GoodsConfig GetGoodsConfig(int typeId)
    {
        GoodsTypeCollection collection = GetCollection(typeId);
        return collection == null ? null : collection.Config;
    }

    public ComposeConfig GetComposeConfigByMaterialId(int materialTypeId)
    {
        ComposeConfig config;
        _composeByMaterial.TryGetValue(materialTypeId, out config);
        return config;
    }

    public bool IsNewEquip(int goodsId)
    {
        return _newEquips.Contains(goodsId);
    }

    // 该部位未装备的最好装备
    public GoodsNode BestEquipReplace(int subType, GoodsNode current)
    {
        GoodsNode best = null;
        foreach (GoodsNode node in _goods.Values)
        {
            // Keeps unequipped (HeroID 0 or less) equipment of this slot other than current;
            // CompareWith above 0 means the candidate's summed FinalAttrs is higher, so on a tie
            // the first found stays.
            if (node != current && node.HeroID <= 0 && node.Config != null && node.Config.type == GoodsType.Equip && node.Config.subtype == subType
                && (best == null || best.CompareWith(node) > 0))
            {
                best = node;
            }
        }
        return best;
    }
}
