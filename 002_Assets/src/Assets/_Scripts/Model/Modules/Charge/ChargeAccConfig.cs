/*
 * One accumulated-charge reward row; its id keys the pool and is matched against the charge
 * state's award lists.
 */
using System.Collections.Generic;

public class ChargeAccConfigJsonData
{
	public List<ChargeAccConfig> rules;
}

[System.Serializable]
public class ChargeAccConfig
{
	public int id;                   // 累充领取礼包的激活码
	public string name;
	public string desc;              // 累充回馈描述（累充{0}元，可获得{1}钻石奖励）
	public int gold;                 // 钻石奖励
	public int[] goods_tid;          // 物品模板tid
	public int[] goods_num;          // 物品数量
}
