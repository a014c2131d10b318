/*
 * Fills one charge shop row from a ChargeShopData's config. The buy button only passes the row to
 * the inherited OnClick and buys nothing itself.
 */
using UnityEngine;

/// <summary>充值商店的一行: name, description, price and the buy button.</summary>
public class UIChargeShopItem : UIGridItem
{
    public TextMesh Name;
    public TextMesh Desc;
    public TextMesh Price;
    public tk2dUIItem ButtonBuy;

    void Awake()
    {
        ButtonBuy.OnClick += () => OnClick(this);
    }

    protected override void DoSetData(IGridDataHolder data)
    {
        ChargeShopConfig config = (data as ChargeShopData).config;
        Name.text = config.name;
        Desc.text = config.desc;
        Price.text = config.price_desc;
    }
}
