/*
 * Goods cell that also shows the goods' name under the base cell's display.
 */
using UnityEngine;

// 物品格加名字（奖励展示）
public class UIGuildWarBestGoodsItem : UIGoodsItem
{
    public TextMesh Name;

    protected override void DoSetData(IGridDataHolder data)
    {
        base.DoSetData(data);
        GoodsNode goods = data as GoodsNode;
        // Shows an empty name when the data is not GoodsNode or has no config.
        Name.text = goods == null || goods.Config == null ? string.Empty : goods.Config.name;
    }

    public void _SetGoods(GoodsNode goods)
    {
        SetData(goods);
    }
}
