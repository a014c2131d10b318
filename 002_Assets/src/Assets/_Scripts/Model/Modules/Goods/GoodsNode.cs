// 一件物品（Id为0时是模拟的，不在背包里）
public class GoodsNode : IGridDataHolder
{
    /// <summary>
    /// Cached result of FinalAttrs, reused until SetBaseDirty. It is filled in place, so callers
    /// holding it see later recomputes.
    /// </summary>
    private readonly AttributePairs _finalAttrs = new AttributePairs();
    private bool _baseDirty = true;

    public int Id { get; private set; }
    public int TypeId { get; set; }
    public int Number { get; set; }
    public int Strengthen { get; set; }
    public int Star { get; set; }
    public int Exp { get; private set; }
    public int HeroID { get; set; }     // 装备者，0为未装备
    public GoodsConfig Config { get; set; }

    public GoodsNode Init(int id, int typeId, int number, int strengthen, int star, int exp, GoodsConfig config, int heroId = 0)
    {
        Id = id;
        TypeId = typeId;
        Number = number;
        Strengthen = strengthen;
        Star = star;
        Exp = exp;
        Config = config;
        HeroID = heroId;
        return this;
    }

    public HeroInfo LocateHero
    {
        // A HeroID of 0 or below means unequipped and yields null without a lookup.
        get { return HeroID > 0 ? MyHeroManager.Instance.getHeroInfo(HeroID) : null; }
    }

    // 基础属性加强化，再乘升星倍数
    public AttributePairs FinalAttrs
    {
        get
        {
            if (_baseDirty)
            {
                // Needs a non-null Config, since the upgrade lookup reads Config.color. With no
                // upgrade row for that color and star, the strengthened values are kept unscaled.
                _baseDirty = false;
                MyAttributesManager.Instance.GetStrengthenValues(this, _finalAttrs);
                GoodsUpgradeConfig config = MyAttributesManager.Instance.GetGoodsUpgradeConfig(Config.color, Star);
                if (config != null)
                {
                    _finalAttrs.Multiple((float)config.multiple);
                }
            }
            return _finalAttrs;
        }
    }

    public void SetBaseDirty()
    {
        // FinalAttrs recomputes only when this flag is set, so call this after Strengthen, Star or
        // Config changes.
        _baseDirty = true;
    }

    public GoodsNode Clone()
    {
        // The copy starts dirty and builds its own attributes rather than sharing the cache.
        return new GoodsNode().Init(Id, TypeId, Number, Strengthen, Star, Exp, Config, HeroID);
    }

    // 大于0：other更好
    public int CompareWith(GoodsNode other)
    {
        // E.g. this power 120 and other 150 give 30, so other is better; equal power gives 0.
        return other.Power - Power;
    }

    private int Power
    {
        get
        {
            int power = 0;
            // A plain sum of every attribute value, whatever its kind.
            foreach (int value in FinalAttrs.attributes.Values)
            {
                power += value;
            }
            return power;
        }
    }
}
