/*
 * One strengthen row, stored by cell, color and stren level; attr_type and attr_value are read
 * pairwise by index.
 */
using System.Collections.Generic;

public class StrengthenJsonData
{
    public List<StrengthenNode> strengthens;
}

[System.Serializable]
public class StrengthenNode
{
    public int stren;
    public GoodsColor color;
    public int cell;
    public int coin;
    public List<int> attr_value;
    public List<int> attr_type;
	public int goods_tid;
    public int goods_num;
}
