using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// 充值商店页: the charge shop rows. A click buys the row's product through the store; only a paid
/// purchase goes to the server, an unpaid one is told to the player.
/// </summary>
public class UICharge_Shop : UISubBase
{
    public GridLayout Content;

    List<IGridDataHolder> _list = new List<IGridDataHolder>();

    protected override void _Awake()
    {
        base._Awake();
        Content.OnItemClick += OnItemClick;
    }

    protected override void _SetShow()
    {
        base._SetShow();
        gameObject.SetActive(true);
        Refresh();
    }

    protected override void _SetHide()
    {
        base._SetHide();
        gameObject.SetActive(false);
    }

    protected override void _RefreshSubUI()
    {
        base._RefreshSubUI();
        _list = mySingleton<MyChargeManager>.Instance.GetChargeShopList();
        Content.SetData(_list, null);
    }

    void OnItemClick(UIGridItem item)
    {
        ChargeShopConfig config = (_list[item.Index] as ChargeShopData).config;
        Billing.Purchase(config.product_id, (paid, orderId, receipt) =>
        {
            if (paid)
                mySingleton<MyNetManager>.Instance.playerController.BuyChargeShopGoods(config.id, orderId, receipt);
            else
                mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetSysText("charge_unpaid"));
        });
    }
}
