/// <summary>充值商店的一项: its config row and the server's buy times (null until the server syncs).</summary>
public class ChargeShopData : IGridDataHolder
{
    public ChargeShopConfig config;
    public proto.t_charge_shop_buy_times data;
}

/// <summary>累充奖励的一行</summary>
public class ChargeAccItemData : IGridDataHolder
{
    public ChargeAccConfig config;
    public MyChargeManager.ChargeItemState state;
}

/// <summary>连充奖励的一行</summary>
public class ChargeContItemData : IGridDataHolder
{
    public ChargeContConfig config;
    public MyChargeManager.ChargeItemState state;
}
