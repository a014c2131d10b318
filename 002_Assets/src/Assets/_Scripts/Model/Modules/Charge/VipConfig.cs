/*
 * One VIP level's limits and unlocks as int fields, wrapped in the rules list of VipJsonData.
 * MyChargeManager indexes rows by level and can read any field by its name string through
 * reflection, so renamed fields break callers passing the old name.
 */
using System.Collections.Generic;

public class VipJsonData
{
	public List<VipConfig> rules;
}

[System.Serializable]
public class VipConfig
{
	public int level;	
	public int exp;
	public int can_sweep;	
	public int buy_power_times;
	public int gold_hand_times;
	public int can_buy_skill_point;	
	public int reset_dungeon_times;	
	public int reset_arena_cd_times;	
	public int buy_arena_times;	
	public int can_sweep_multi;	
	public int skill_point_max;	
	public int bsss_arena_revive;	
	public int stren_one_action;	
	public int speical_box;	
	public int speical_shop;	
	public int tower_times;	
	public int tower_percent;	
	public int vip_gift_shop;	
	public int high_goods_shop;	
	public int high_equip_shop;	
	public int soul_shop;	
	public int sweep_goods_num;	
	/// <summary>
	/// DetectVipGift shows the daily gift only when this is above 0.
	/// </summary>
	public int vip_day_gift;	
	public int box_times_mystery;	
	public int guild_guard_feed_gold_times;	
	public int devil_reset_times;	
}
