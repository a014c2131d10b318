/*
 * One gift definition row, kept by MyChargeManager under its id for GetGiftConfig.
 */
using System.Collections.Generic;

public class GiftConfigJsonData
{
	public List<GiftConfig> rules;
}

[System.Serializable]
public class GiftConfig
{
	public int id;					
	public int coin;		// 钻石
	public int arena_score;
	public int tower_score;
	public int[] goods_id;			// 物品ID
	public int[] goods_num;			// 物品数量
}
