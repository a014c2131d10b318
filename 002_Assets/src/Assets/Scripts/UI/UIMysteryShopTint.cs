/*
 * Pop-up announcing a discovered shop; the close button closes it.
 */
using UnityEngine;

/// <summary>神秘商店出现的提示: the discovered shop's name and how long it stays.</summary>
public class UIMysteryShopTint : UIPopBase
{
    public TextMesh Desc;
    public tk2dUIItem ButtonClose;

    protected override void _Awake()
    {
        ButtonClose.OnClick += Close;
    }

    public void SetShop(ShopID id)
    {
        ShopConfig config = MyShopManager.Instance.GetShopConfig(id);
        // Integer division: a disappear_time of 150 shows 2, and the remainder is dropped.
        Desc.text = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("shop_mystery_discover"), config.shop_name, config.disappear_time / 60);
    }
}
