using UnityEngine;

/// <summary>商店的一格: the goods (icon, name, count) and its price.</summary>
public class UIShopGoodsItem : UIGuildWarBestGoodsItem
{
    public TextMesh Price;

    protected override void DoSetData(IGridDataHolder data)
    {
        GoodsNode goods = (data as ShopGoods).Node;
        base.DoSetData(goods);
        Price.text = goods.Config.price.ToString();
    }
}
