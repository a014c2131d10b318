/*
 * Loads the "attribute" config collection into lookup tables and answers queries over them. There
 * are four tables: attribute definitions, strengthen bonuses by cell, color and level,
 * star-upgrade rows by color and star, and suit tiers. Initialize fills all four once, and
 * GetStrengthenNode also fills the strengthen table itself if it is still empty. Attribute text
 * gets a percent sign whenever the definition's type is AttributeType.Percent. Strengthen lookups
 * merge an item's base attributes with level bonuses into an AttributePairs. Suit lookups count a
 * hero's equipped pieces through MyGoodsManager to pick the suit tier in effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MyAttributesManager : mySingleton<MyAttributesManager>
{
    /// <summary>
    /// Strengthen arrays get MAX_STRENGTHEN_LEVEL + 1 slots, so levels 0 through 100 index them
    /// directly.
    /// </summary>
    const int MAX_STRENGTHEN_LEVEL = 100;
    /// <summary>
    /// Upgrade arrays get 11 slots, so stars 0 through 10 index them directly.
    /// </summary>
    const int MAX_STAR_LEVEL = 10;

    private bool _Initialized;

    /// <summary>
    /// Attribute definitions keyed by id; a repeated id in the config keeps the last row read.
    /// </summary>
    private Dictionary<int, AttributeNode> _Pool = new Dictionary<int, AttributeNode>();

	/// <summary>
	/// The loaders run once; later calls do nothing.
	/// </summary>
	public void Initialize() {
		if(!_Initialized) {
			InitAttributes();
			InitGoodsUpgradeConfig();
			InitStrengthen();
			InitSuitConfig();
			_Initialized = true;
		}
	}

    #region Attribute
    private void InitAttributes()
	{
		AttributeConfigCollection cells = mySingleton<MyConfigManager>.Instance.GetCollection<AttributeConfigCollection>("attribute");
        List<AttributeNode>.Enumerator etor = cells.AttrubuteNodeList.GetEnumerator();
        while (etor.MoveNext())
        {
            _Pool[etor.Current.id] = etor.Current;
        }
	}

    public AttributeNode GetAttribute(int id)
    {
        AttributeNode result = null;
        _Pool.TryGetValue(id, out result);
        return result;
    }
    
    public string DescribeAttribute(int type)
    {
        AttributeNode node = GetAttribute(type);
        return node.desc;
    }

    public string DescribeAttributeValue(int type, int value)
    {
        AttributeNode node = GetAttribute(type);
        // Type Percent with value 15 gives "15%"; any other type gives "15".
        if (node.type == (int)AttributeType.Percent)
        {
            return value.ToString() + '%';
        }
        else
        {
            return value.ToString();
        }
    }
    
    /// <summary>
    /// format receives the description as {0} and the value text as {1}; an unknown type yields an
    /// empty string without formatting.
    /// </summary>
    public string DescribeAttribute(int type, object value, string format)
    {
        AttributeNode node = GetAttribute(type);
        if (node == null)
        {
            return string.Empty;
        }

        string v = value.ToString();
        if (node.type == (int)AttributeType.Percent)
        {
            v += '%';
        }
        // Example: format "{0}+{1}", description "Attack" and value 15 of a percent type give
        // "Attack+15%".
        string result = string.Format(format, node.desc, v);
        
        return result;
    }

    /// <summary>
    /// Like the single-value form, but {1} is the basic value and {2} the appended value, and both
    /// get the suffix for a percent type.
    /// </summary>
    public string DescribeAttribute(int type, object basic, object append, string format)
    {
        AttributeNode node = GetAttribute(type);
        if (node == null)
        {
            return string.Empty;
        }

        string b = basic.ToString();
        string a = append.ToString();
        if (node.type == (int)AttributeType.Percent)
        {
            b += '%';
            a += '%';
        }
        string result = string.Format(format, node.desc, b, a);
        
        return result;
    }

    /// <summary>
    /// 描述一段属性
    /// </summary>
    public string DescribeAttributes(int[] types, int[] values)
    {
        return string.Empty;
    }
    #endregion

    #region 强化

    /// <summary>
    /// cell - color - strengten_level
    /// </summary>
#region pool
    private readonly Dictionary<int, Dictionary<GoodsColor, StrengthenNode[]>> _strengthenPool = new Dictionary<int, Dictionary<GoodsColor, StrengthenNode[]>>(); 
#endregion

    /// <summary>
    /// Builds a cell to color to level table, caching the current cell's dictionary and color's
    /// array between rows so runs of equal cell and color skip the lookups; a cell or color that
    /// reappears later reuses its existing entry through TryGetValue.
    /// </summary>
    private void InitStrengthen()
	{
		AttributeConfigCollection cells = mySingleton<MyConfigManager>.Instance.GetCollection<AttributeConfigCollection>("attribute");
		List<StrengthenNode>.Enumerator etor = cells.StrengthenNodeList.GetEnumerator();
        Dictionary<GoodsColor, StrengthenNode[]> dic = null;
        StrengthenNode[] arraies = null;
        // Only a starting value; arraies begins null, so the first row always takes the color
        // branch whatever this holds.
        GoodsColor lastColor = GoodsColor.Purple;
        int lastCell = -1;
		while(etor.MoveNext()) {
			StrengthenNode node = etor.Current;
			if(node.cell != lastCell){
				lastCell = node.cell;
				if (!_strengthenPool.TryGetValue(node.cell, out dic))
                {
                    dic = new Dictionary<GoodsColor, StrengthenNode[]>();
                    _strengthenPool.Add(node.cell, dic);
                }
				// Forces the color branch to run for the first row of each new cell, even when its
				// color equals the previous cell's last color.
				arraies = null;
			}
			if(arraies == null || node.color != lastColor){
				lastColor = node.color;
				if(!dic.TryGetValue(node.color, out arraies)) {
					arraies = new StrengthenNode[MAX_STRENGTHEN_LEVEL + 1];
					dic.Add(node.color, arraies);
				}
			}
			// A later row with the same cell, color and level replaces the earlier one.
			arraies[node.stren] = node;
		}
		etor.Dispose();
	}

	/// <summary>
	/// Returns null for a level above 100 or a cell with no rows.
	/// </summary>
	public StrengthenNode GetStrengthenNode(int cell, GoodsColor color, int stren)
    {
		// 保证池子已经被初始化
        if (_strengthenPool.Count == 0)
        {
            InitStrengthen();
        }
		StrengthenNode node = null;
		if (stren <= MAX_STRENGTHEN_LEVEL)
		{
			Dictionary<GoodsColor, StrengthenNode[]> tier1 = null;
			if (_strengthenPool.TryGetValue(cell, out tier1))
			{
				StrengthenNode[] tier2 = tier1[color];
				node = tier2[stren];
			}
		}
        return node;
    }

    /// <summary>
    /// Refills attributes from the item's base types and values, then adds the bonuses found with
    /// config.subtype as the cell, the item color and level stren. Returns false when no row
    /// matches; attributes still hold the base values then.
    /// </summary>
    public bool GetStrengthenValues(GoodsConfig config, int stren, AttributePairs attributes)
    {
        StrengthenNode node = GetStrengthenNode(config.subtype, config.color, stren);
        bool success = false;
        // 清除临时属性
        attributes.attributes.Clear();

        // 创建属性字典
        attributes.CopyTypesAndValues(config.attr_type.ToArray(), config.attr_value.ToArray());

        if (node != null)
        {
            for (int i = 0, count = node.attr_type.Count; i < count; i++)
            {
                int type = node.attr_type[i];
                // Bonuses only raise types the base already has: base attack 50 plus a row adding
                // attack 8 and defense 3 gives attack 58, and defense is dropped.
                if (attributes.attributes.ContainsKey(type))
                {
                    attributes.attributes[type] += node.attr_value[i];
                }
            }
            success = true;
        }

        return success;
    }

    public bool GetStrengthenValues(GoodsNode goods, AttributePairs attributes)
    {
        return GetStrengthenValues(goods.Config, goods.Strengthen, attributes);
    }
    #endregion

    #region 装备升星能增加的属性
#region pool
	private readonly Dictionary<GoodsColor, GoodsUpgradeConfig[]> _goodsUpgradePool = new Dictionary<GoodsColor, GoodsUpgradeConfig[]>(); 
#endregion

	/// <summary>
	/// A change of color always starts a fresh array that replaces any earlier one for that color,
	/// so all rows of one color must be contiguous or its earlier stars are lost.
	/// </summary>
	public void InitGoodsUpgradeConfig()
	{
		AttributeConfigCollection cells = mySingleton<MyConfigManager>.Instance.GetCollection<AttributeConfigCollection>("attribute");
		List<GoodsUpgradeConfig>.Enumerator etor = cells.GoodsUpgradeConfigList.GetEnumerator();
		GoodsUpgradeConfig[] arraies = null;
		GoodsColor lastColor = GoodsColor.Purple;
		while(etor.MoveNext()) {
			if(arraies == null || lastColor != etor.Current.color) {
				arraies = new GoodsUpgradeConfig[MAX_STAR_LEVEL + 1];
				lastColor = etor.Current.color;
				_goodsUpgradePool[lastColor] = arraies;
			}
			arraies[etor.Current.star] = etor.Current;
		}
		etor.Dispose();
	}

	public GoodsUpgradeConfig GetGoodsUpgradeConfig(GoodsColor color, int star)
	{
		GoodsUpgradeConfig[] arraies = _goodsUpgradePool[color];
		GoodsUpgradeConfig node = null;
		// A star past the array end, or a star with no row, yields null.
		if(arraies.Length > star) {
			node = arraies[star];
		}
		return node;
	}
    #endregion

    #region 装备套装增加的属性

#region pool
	private readonly Dictionary<string, SuitConfig> _suitPool = new Dictionary<string, SuitConfig>();
    private readonly Dictionary<int, SuitConfig[]> _suitConfigPool = new Dictionary<int, SuitConfig[]>(); 
#endregion

    /// <summary>
    /// Groups rows by suit_id into arrays in config order and also keys each row by
    /// "suit_id_suit_num". The list is cleared when the id changes, so a suit id that reappears
    /// later ends up with an array of only its later rows.
    /// </summary>
    public void InitSuitConfig()
    {
		AttributeConfigCollection cells = mySingleton<MyConfigManager>.Instance.GetCollection<AttributeConfigCollection>("attribute");
		List<SuitConfig> suits = new List<SuitConfig>();
		int lastSuitId = 0;
		foreach(SuitConfig node in cells.SuitConfigList) {
			if(lastSuitId != node.suit_id) {
				if(suits.Count > 0) {
					_suitConfigPool[lastSuitId] = suits.ToArray();
				}
				lastSuitId = node.suit_id;
				suits.Clear();
			}
			suits.Add(node);
			// Suit 3 with 4 pieces is stored under "3_4"; a repeated pair keeps the last row.
			_suitPool[string.Format("{0}_{1}", node.suit_id, node.suit_num)] = node;
			// Rewritten after every row, so each suit's array is complete once its last row is
			// read and the final suit needs no flush after the loop.
			_suitConfigPool[node.suit_id] = suits.ToArray();
		}
    }

	public SuitConfig GetSuitConfig(int suit_id, int suit_num)
	{
		SuitConfig node = null;
		_suitPool.TryGetValue(string.Format("{0}_{1}", suit_id, suit_num), out node);
		return node;
	}

	public SuitConfig[] GetSuitConfig(int suit_id)
	{
		SuitConfig[] arraies = null;
		_suitConfigPool.TryGetValue(suit_id, out arraies);
		return arraies;
	}

    /// <summary>
    /// Scans the leading suit's tiers from the end and takes the first whose suit_num does not
    /// exceed the pieces worn. With tiers of 2, 4 and 6 and 5 pieces worn, this gives the 4-piece
    /// tier; with 1 piece, null. Needs each suit's rows in ascending suit_num order.
    /// </summary>
    public SuitConfig GetCurrentSuitConfig(HeroInfo hero)
    {
    	SuitConfig node = null;
    	int suit_id, suit_num;
    	CheckHeroSuit(hero, out suit_id, out suit_num);
    	if(suit_id > 0) {
    		SuitConfig[] configs = GetSuitConfig(suit_id);
    		int size = configs.Length;
    		for(int i = size - 1; i >= 0; --i) {
    			SuitConfig config = configs[i];
    			if(config.suit_num <= suit_num) {
    				node = config;
    				break;
    			}
    		}
    	}
    	return node;
    }

    /// <summary>
    /// Reports the suit with the most equipped pieces. Both outputs stay 0 for a null hero, missing
    /// hero data or no suit pieces. Empty slots (id 0) and goods MyGoodsManager cannot find are
    /// skipped.
    /// </summary>
    public void CheckHeroSuit(HeroInfo hero, out int suit_id, out int suit_num) 
    {
		suit_id = 0;
		suit_num = 0;
		Dictionary<int, int> counts = new Dictionary<int, int>();     // pieces of each suit
    	if(hero != null && hero.heroData != null) {
			foreach (proto.p_hero_equip equip in hero.heroData.equips)
			{
				if (equip.id > 0)
				{
					GoodsNode goods = MyGoodsManager.Instance.Get(equip.id);
					if (goods != null && goods.Config.suit_id > 0)
					{
						CountSuitPiece(counts, goods.Config.suit_id, ref suit_id, ref suit_num);
					}
				}
			}    		
    	}
    }

    // one more piece of suit id; the suit with the most pieces is the hero's
    static void CountSuitPiece(Dictionary<int, int> counts, int id, ref int suit_id, ref int suit_num)
    {
        // Strict > lets ties keep the suit that reached that count first: pieces of A, B, B, A
        // give B with 2, because A's second piece only equals it.
        int pieces;
        counts.TryGetValue(id, out pieces);
        counts[id] = ++pieces;
        if (pieces > suit_num)
        {
            suit_id = id;
            suit_num = pieces;
        }
    }

    /// <summary>
    /// Counts like CheckHeroSuit but returns every tier of the leading suit, or null if no suit
    /// piece is worn; suit_num is that suit's piece count.
    /// </summary>
    public SuitConfig[] GetHeroSuitConfigs(HeroInfo hero, out int suit_num)
    {
    	SuitConfig[] configs = null;
    	suit_num = 0;
    	if(hero != null && hero.heroData != null) {
			int suit_id = 0;
			Dictionary<int, int> counts = new Dictionary<int, int>();
			foreach (proto.p_hero_equip equip in hero.heroData.equips)
			{
				if (equip.id > 0)
				{
					GoodsNode goods = MyGoodsManager.Instance.Get(equip.id);
					if (goods != null && goods.Config.suit_id > 0)
					{
						CountSuitPiece(counts, goods.Config.suit_id, ref suit_id, ref suit_num);
					}
				}
			}
			if(suit_id > 0) {
				configs = GetSuitConfig(suit_id);
			}
    	}
    	return configs;
    }
    #endregion
}
