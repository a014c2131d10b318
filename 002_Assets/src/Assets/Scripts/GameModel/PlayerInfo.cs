using System.Collections.Generic;
using proto;
using GlobalDefine;
using UnityEngine;

/// <summary>
/// Singleton holding the logged-in player's state.
/// </summary>
public class PlayerInfo : mySingleton<PlayerInfo>
{
	public int id;                  //玩家Id
	public string playerName;       //玩家名字
	public int head;                //玩家头像
	public int gold;                //金钱
	public int coin;                //钻石
	public int level;               //玩家的等级
	public int exp;                 //达到下一级的经验
    public int exp_max;
	public int hero_level;          //英雄上限等级
	public int energy;              //体力
	public int energy_max;              //体力
	public int skill_point;          //技能点
	public int skill_point_last_time;  //技能上一次增加时间


	//add para
	public int vip_level;
	public int vip_exp;
	
	public int last_vip_gift_time;

	public int coin_tower;

	public int coin_arena;

    public int month_card_end_time;

    public int energy_times_extra_times;

    /// <summary>
    /// Keyed by ClientValueType. PlayerController sends these keys to the server as int type ids,
    /// so the enum values must stay fixed.
    /// </summary>
    public Dictionary<ClientValueType, int> client_values = new Dictionary<ClientValueType, int>();
}

/// <summary>客户端值: the kinds of values the server keeps for the client (its type ids).</summary>
public enum ClientValueType
{
}
