/*
 * One charge shop item. A times_limit of 0 means no purchase cap, idx sets list order, and
 * product_id allows lookup by store product.
 */
using System.Collections.Generic;

public class ChargeShopJsonData
{
	public List<ChargeShopConfig> rules;
}

[System.Serializable]
public class ChargeShopConfig
{
	public int id;
	public string name;
	public string desc;
	public int icon;
	public int price;
	public int gold;
	public int gold_extra;
	public int times_limit;
	public int month_card_day;
	public int month_card_gold;
	public string product_id;
	public string double_desc;
	public int is_double;
	public string price_desc;
	public int idx;
}
