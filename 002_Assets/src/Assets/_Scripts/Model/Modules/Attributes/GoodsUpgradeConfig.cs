/*
 * One star-upgrade row, stored by color and at index star, so star must lie between 0 and 10.
 */
using System.Collections.Generic;

public class GoodsUpgradeJSONData
{
	public List<GoodsUpgradeConfig> rules;
}

[System.Serializable]
public class GoodsUpgradeConfig
{
	public GoodsColor color;
	public int star;
	public double multiple;
	public int num;
	public MoneyType consume_type;
	public int consume_value;
	public int pos;
}
