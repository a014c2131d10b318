/*
 * Builds and caches a hero's attribute tables on demand. FinalAttrs is filled from the server-side
 * heroData when it is set, and from the base stats in heroConfig when it is not. EquipAttrs sums
 * the attribute tables of every equipped item found through MyGoodsManager. Each table is rebuilt
 * only while its dirty flag is set, so callers must call SetHeroDirty or SetEquipDirty after
 * changing heroData or equipment, or they get the old values. The class also reports how much
 * star-up material is needed and how much is held.
 */
using System.Collections.Generic;
using proto;

public class HeroInfo : IGridDataHolder
{
    public int id;

	public HeroConfig heroConfig;

	//最终属性
	private AttributePairs _finalAttrs;

	//自然属性（装备）
	private AttributePairs _equipAttrs;


	/// <summary>
	/// When this is null, MakeFinalAttrs reads base stats from heroConfig and MakeEquipAttrs leaves
	/// the equip table empty. Assigning a new value does not mark anything dirty.
	/// </summary>
	public p_hero heroData { get;set;}

	//升级、进阶相关

	//升星需要材料
	public int MaterialNeeded
	{
		get{
			if(heroData != null)
			{
				// The array is indexed by the current star, and no more material is needed once
				// star reaches its length. For example, with five entries, star 5 gives 0 and star
				// 2 gives materials[2].
				return heroData.star < heroConfig.materials.Length? heroConfig.materials[heroData.star] : 0;
			}
				// Without heroData the first entry is used, so materials must hold at least one
				// entry.
				return heroConfig.materials[0];
		}
	}
	
	//现有材料
	public int MaterialCurrent
	{
		get{
			return MyGoodsManager.Instance.GetCountByTypeID(heroConfig.star_goods);
		}
	}

	/// <summary>
	/// Both flags start true, so the first read of either table builds it.
	/// </summary>
	bool _heroDirty = true;
	bool _equipDirty = true;

    #region methods


    public HeroInfo()
    {
        _finalAttrs = new AttributePairs();
        _equipAttrs = new AttributePairs();
    }

    /// <summary>
    /// Only Clone uses this, to take over already copied tables instead of allocating empty ones.
    /// </summary>
    private HeroInfo(AttributePairs finals, AttributePairs equips)
    {
        _finalAttrs = finals;
        _equipAttrs = equips;
    }



	void MakeFinalAttrs()
	{
		if(_heroDirty)
		{
			int k = 0;
			// The flag is cleared before filling. Only the twelve keys below are written, so any
			// other key already in the table keeps its value.
			_heroDirty = false;
			// With no heroData, base stats come from heroConfig, and each of these keys is also
			// set to zero in the equip table.
			if(heroData == null)//没有custom数据
			{
				k = (int)GlobalConfig.HeroAttType.Hp;
				_equipAttrs.attributes[k] = 0;
				_finalAttrs.attributes[k] = heroConfig.hp; 

				k = (int)GlobalConfig.HeroAttType.PhyAttack;
				_equipAttrs.attributes[k] = 0;
				_finalAttrs.attributes[k] = heroConfig.phy_att; 
				
				k = (int)GlobalConfig.HeroAttType.PhyDef;
				_equipAttrs.attributes[k] = 0;
				_finalAttrs.attributes[k] = heroConfig.phy_def;
				
				k = (int)GlobalConfig.HeroAttType.MagDef;
				_equipAttrs.attributes[k] = 0;
				_finalAttrs.attributes[k] = heroConfig.mag_def;
				
				k = (int)GlobalConfig.HeroAttType.PhyBreak;
				_equipAttrs.attributes[k] = 0;
				_finalAttrs.attributes[k] = heroConfig.phy_break;
				
				k = (int)GlobalConfig.HeroAttType.MagBreak;
				_equipAttrs.attributes[k] = 0;
				_finalAttrs.attributes[k] = heroConfig.mag_break;
				
				k = (int)GlobalConfig.HeroAttType.Crit;
				_equipAttrs.attributes[k] = 0;
				_finalAttrs.attributes[k] = heroConfig.crit;
				
				k = (int)GlobalConfig.HeroAttType.CritAvoid;
				_equipAttrs.attributes[k] = 0;
				_finalAttrs.attributes[k] = heroConfig.crit_avoid;
				
				k = (int)GlobalConfig.HeroAttType.Dodge;
				_equipAttrs.attributes[k] = 0;
				_finalAttrs.attributes[k] = heroConfig.dodge;
				
				k = (int)GlobalConfig.HeroAttType.HIT;
				_equipAttrs.attributes[k] = 0;
				_finalAttrs.attributes[k] = heroConfig.hit;
				
				k = (int)GlobalConfig.HeroAttType.HpRecover;
				_equipAttrs.attributes[k] = 0;
				_finalAttrs.attributes[k] = heroConfig.hp_recover;
				
				k = (int)GlobalConfig.HeroAttType.EnergyRecover;
				_equipAttrs.attributes[k] = 0;
				_finalAttrs.attributes[k] = heroConfig.energy_recover;
			}
			else//custom属性初始化
			{
				// This branch copies heroData's stats and leaves the equip table untouched.
				k = (int)GlobalConfig.HeroAttType.Hp;
				_finalAttrs.attributes[k] = heroData.hp;
				
				k = (int)GlobalConfig.HeroAttType.PhyAttack;
				_finalAttrs.attributes[k] = heroData.phy_att;
				
				k = (int)GlobalConfig.HeroAttType.PhyDef;
				_finalAttrs.attributes[k] = heroData.phy_def;
				
				k = (int)GlobalConfig.HeroAttType.MagDef;
				_finalAttrs.attributes[k] = heroData.mag_def;
				
				k = (int)GlobalConfig.HeroAttType.PhyBreak;
				_finalAttrs.attributes[k] = heroData.phy_break;
				
				k = (int)GlobalConfig.HeroAttType.MagBreak;
				_finalAttrs.attributes[k] = heroData.mag_break;
				
				k = (int)GlobalConfig.HeroAttType.Crit;
				_finalAttrs.attributes[k] = heroData.crit;
				
				k = (int)GlobalConfig.HeroAttType.CritAvoid;
				_finalAttrs.attributes[k] = heroData.crit_avoid;
				
				k = (int)GlobalConfig.HeroAttType.Dodge;
				_finalAttrs.attributes[k] = heroData.dodge;
				
				k = (int)GlobalConfig.HeroAttType.HIT;
				_finalAttrs.attributes[k] = heroData.hit;
				
				k = (int)GlobalConfig.HeroAttType.HpRecover;
				_finalAttrs.attributes[k] = heroData.hp_recover;
				
				k = (int)GlobalConfig.HeroAttType.EnergyRecover;
				_finalAttrs.attributes[k] = heroData.energy_recover;
			}
		}
	}

	void MakeEquipAttrs()
	{
		if(_equipDirty)
		{
		
			// Final attributes are brought up to date first, so any zero entries that the
			// no-heroData branch writes into the equip table are wiped by the Clear below.
			MakeFinalAttrs();

			_equipDirty = false;
			_equipAttrs.attributes.Clear();
			
			if(heroData == null)//没有custom数据
			{
				return;
			}
			
			//装备数据
			List<p_hero_equip>.Enumerator itr = heroData.equips.GetEnumerator();
			
			while (itr.MoveNext())
			{
				// Slots with an id of 0 or less count as empty and are skipped, and so are ids
				// that MyGoodsManager does not find.
				if(itr.Current.id > 0)
				{
					GoodsNode equip = MyGoodsManager.Instance.Get(itr.Current.id);
					if(equip != null)
					{
						AttributePairs singleAttr = equip.FinalAttrs;

						// Values for the same key add up across items; for example, two items with
						// PhyAttack 10 and 5 give 15.
						foreach (var kv in singleAttr.attributes)
						{
							if(_equipAttrs.attributes.ContainsKey(kv.Key))
							{
								int oldvalue = _equipAttrs.attributes[kv.Key];
								_equipAttrs.attributes[kv.Key] = oldvalue + kv.Value;
							}
							else
							{
								_equipAttrs.attributes.Add(kv.Key,kv.Value);
							}
						}
					}
				}
			}

		}
	}

	public void SetHeroDirty()
	{
		_heroDirty = true;
	}

	public void SetEquipDirty()
	{
		_equipDirty = true;
	}

	public AttributePairs FinalAttrs
	{
		get
		{
			MakeFinalAttrs();	
			return _finalAttrs;
		}
	}

	public AttributePairs EquipAttrs
	{
		get
		{
			MakeEquipAttrs();
			return _equipAttrs;
		}
	}

	public HeroInfo Clone()
	{
		// The tables are copied through their own Clone and heroData through GameUtility.CloneOf,
		// while heroConfig is shared by reference. Copying both dirty flags makes the clone
		// rebuild under the same conditions as its source.
		HeroInfo info = new HeroInfo(_finalAttrs.Clone(),_equipAttrs.Clone());
		info.heroData = GameUtility.CloneOf(heroData);
		info.heroConfig = this.heroConfig;

		info._heroDirty = _heroDirty;
		info._equipDirty = _equipDirty;

		return info;
	}


    public int BattlePower
    {
		get{
			// Returns 0 whatever the hero's state.
			return 0;
		}
    }


    #endregion

}
