/// <summary>商店ID: the shop ids of ShopConfig and of the server's t_goods_shop_info.shop_id.</summary>
public enum ShopID
{
    /// <summary>
    /// None = 0 is the value of an unset ShopID.
    /// </summary>
    None = 0,
    VipGift = 1,
    Mystery = 2,
}

/// <summary>A screen showing a shop: told when that shop's info changes or it disappears.</summary>
public interface IShopModule
{
    void UpdateShopModule();
    ShopID Shop_ID { get; }
}
