using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// 商店: a tab for each shop of the shop table that is available, the goods of the chosen shop (a click buys one),
/// its refresh at the shown cost and the player's coin. The tab is given by its ShopID (SetTab, ShowUI's argument).
/// </summary>
public class UIShopTabbed : UIPopBase, IShopModule, ITabbed
{
    public tk2dUIToggleButtonGroup TabButton;
    public tk2dUIItem ButtonClose;
    public TextMesh Title;
    public GridLayout Content;
    public tk2dUIItem ButtonRefresh;
    public TextMesh RefreshCost;
    public TextMesh Money;

    List<ShopConfig> _shops;    // tab i is shop _shops[i]
    ShopID _shop;
    ShopInfo _info;
    List<IGridDataHolder> _goods = new List<IGridDataHolder>();

    protected override void _Awake()
    {
        _shops = MyConfigManager.Instance.GetCollection<GameConfigCollection>("game").ShopConfigList;
        TabButton.OnChange += OnTabChange;
        ButtonClose.OnClick += Close;
        ButtonRefresh.OnClick += OnRefreshClick;
        Content.OnItemClick += OnItemClick;
    }

    protected override void _OnActived()
    {
        SetTab((int)_shop);
    }

    public void SetTab(int index)
    {
        _shop = (ShopID)index;
        if (!IsActived)
            return;
        for (int i = 0; i < _shops.Count && _shop == ShopID.None; ++i)
        {
            if (MyShopManager.Instance.ShopAvailable(_shops[i].id))
                _shop = _shops[i].id;
        }
        // asked of the server when missing or stale: its reply updates this screen
        _info = _shop == ShopID.None ? null : MyShopManager.Instance.GetShopInfo(_shop);
        UpdateShopModule();
    }

    void OnTabChange(tk2dUIToggleButtonGroup group)
    {
        SetTab((int)_shops[group.SelectedIndex].id);
    }

    public void UpdateShopModule()
    {
        for (int i = 0; i < TabButton.ToggleBtns.Length; ++i)
            TabButton.ToggleBtns[i].gameObject.SetActive(MyShopManager.Instance.ShopAvailable(_shops[i].id));
        TabButton.OnChange -= OnTabChange;
        TabButton.SelectedIndex = _shops.FindIndex(s => s.id == _shop);
        TabButton.OnChange += OnTabChange;

        if (!MyShopManager.Instance.ShopAvailable(_shop))
            _info = null;
        else if (_info == null)
            _info = MyShopManager.Instance.GetShopInfo(_shop);
        _goods = _info == null ? new List<IGridDataHolder>() : _info.GetGoodsList();
        Content.SetData(_goods);
        Title.text = _info == null ? string.Empty : _info.Config.shop_name;
        ButtonRefresh.gameObject.SetActive(_info != null);
        RefreshCost.text = _info == null ? string.Empty : _info.GetRefreshCost().ToString();
        Money.text = mySingleton<PlayerInfo>.Instance.coin.ToString();
    }

    public ShopID Shop_ID
    {
        get { return _shop; }
    }

    void OnItemClick(UIGridItem item)
    {
        mySingleton<MyNetManager>.Instance.goodsController.Shop_Buy((int)_shop, (_goods[item.Index] as ShopGoods).Data.goods_tid);
    }

    void OnRefreshClick()
    {
        mySingleton<MyNetManager>.Instance.goodsController.Shop_Refresh((int)_shop);
    }
}
