/*
 * One reward row whose id is matched against the charge state's cont_awards to mark it available.
 */
using System.Collections.Generic;

public class ChargeContJsonData
{
	public List<ChargeContConfig> rules;
}

[System.Serializable]
public class ChargeContConfig
{
	public int id;
	public int day;              // 连充礼包天数
	public string desc;              // 连充回馈描述（连充7天，可获得7000钻石奖励）
	public int[] goods_tid;          // 物品模板tid
	public int[] goods_num;          // 物品数量
}
