/*
 * Equipment-resolve tab. It lists the player's equipment, lets the player select one item, shows
 * where that item is equipped, its attributes and the coin and goods a resolve would return, and
 * sends the resolve request. Selection goes through SetEquip, which shows the empty state when
 * nothing is selected or no resolve config matches the item. Activation resets the list panel,
 * clears the selection and publishes the instance through the static Instance; deactivation clears
 * Instance again. When the server answers, SetEquipResolveResult requests the backpack list and
 * clears the selection.
 */
using System;
using System.Collections.Generic;

public class UIEquipResolve : UISubBase
{
    public static UIEquipResolve Instance;

    public UIGoodsItem EquipIcon;
    public GridLayout EquipList;
    public UnityEngine.GameObject Container_None;
    public UnityEngine.GameObject Container;
    public UnityEngine.TextMesh EquipLocation;
    public UnityEngine.TextMesh EquipName;
    public UnityEngine.TextMesh Property_Desc;
    public UnityEngine.TextMesh Property_Before;
    public tk2dUIItem ButtonCancel;
    public tk2dUIItem ButtonUpgrade;
    public UIMoving EquipListPanel;
    public UIGuildWarBestGoodsItem GoldItem;
    public UIGuildWarBestGoodsItem AwardItem;
    GoodsNode _equip;

    UIEffect effect;

    readonly List<IGridDataHolder> _list = new List<IGridDataHolder>();

    /// <summary>
    /// Rich-text colors as RRGGBBAA hex, indexed by the hero config's color value. Index 0 is
    /// empty.
    /// </summary>
    string[] _heroColors = new string[] { string.Empty, "ffffffff", "199409ff", "0a77a4ff", "990fb2ff", "e9640cff" };

    protected override void _Awake()
    {
        base._Awake();
        EquipList.OnItemClick += OnEquipItemClick;
        ButtonUpgrade.OnClick += OnButtonClick;
        ButtonCancel.OnClick += OnCancelClick;
    }

    void OnButtonClick()
    {
        if (_equip == null)
            return;
        // Orange and purple items need confirmation in a message box before the request goes out;
        // other colors resolve at once. The confirm callback reads _equip when Ok is pressed, not
        // when the box was opened.
        if (_equip.Config.color == GoodsColor.Orange || _equip.Config.color == GoodsColor.Purple)
        {
            mySingleton<MyUIManager>.Instance.ShowMessageBox(mySingleton<MyLanguageManager>.Instance.GetSysText("goods_resolve_message_box"), UIMessageBoxType.OkCancel, type =>
            {
                if (type == UIMessageBoxConfirmType.Ok)
                {
                    mySingleton<MyNetManager>.Instance.goodsController.SetResolveGoods(_equip.Id);
                }
            });
        }
        else
        {
            mySingleton<MyNetManager>.Instance.goodsController.SetResolveGoods(_equip.Id);
        }
    }

    void OnCancelClick()
    {
        SetEquip(null);
    }

    public void SetEquip(GoodsNode equip)
    {
        SetEquip(equip, false);
    }

    void OnEquipItemClick(UIGridItem obj)
    {
        // Clicks are ignored while the tab is hidden.
        if (IsShow)
        {
            UIBlacksmithEquipItem item = obj as UIBlacksmithEquipItem;
            SetEquip(item.GoodsNode);
        }
    }

    protected override void _SetShow()
    {
        base._SetShow();
        gameObject.SetActive(true);
        ActiveUI();
    }

    protected override void _SetHide()
    {
        base._SetHide();
        gameObject.SetActive(false);
        DeactiveUI();
    }

    protected override void _OnActived()
    {
        base._OnActived();
        EquipListPanel.Show();
        EquipListPanel.MoveTo(EquipListPanel.OriginPosition);
        SetEquip(null);
        Instance = this;
    }

    protected override void _OnDeactived()
    {
        base._OnDeactived();
        Instance = null;
    }

    protected override void _RefreshSubUI()
    {
        // Clearing first keeps entries from an earlier refresh from being repeated.
        _list.Clear();
        MyGoodsManager.Instance.ForEach(AddEquips);

        _list.Sort(Comparar);

        EquipList.SetData(_list, null);
    }

    void AddEquips(GoodsNode node)
    {
        if (node.Config.type == GoodsType.Equip && node.Config.subtype != (int)proto.EquipType.ornament && node.Config.subtype != (int)proto.EquipType.fashion)
        {
            _list.Add(node);
        }
    }

    /// <summary>
    /// Order is equipped before unequipped, then higher hero level when the items are on different
    /// heroes, then higher color value, then higher TypeId. For two unequipped items where a has
    /// color 4 and b has color 2, sort = 2 - 4 = -2, so a comes first.
    /// </summary>
    int Comparar(IGridDataHolder xx, IGridDataHolder yy)
    {
        var a = xx as GoodsNode;
        var b = yy as GoodsNode;

        int sort = (b.LocateHero != null ? 2 : 1) - (a.LocateHero != null ? 2 : 1);
        if (sort == 0 && b.LocateHero != null && a.LocateHero != b.LocateHero)
        {
            sort = b.LocateHero.heroData.level - a.LocateHero.heroData.level;
        }

        if (sort == 0)
        {
            sort = (int)b.Config.color - (int)a.Config.color;
        }
        if (sort == 0)
        {
            sort = b.TypeId - a.TypeId;
        }

        return sort;
    }

    public void SetEquip(GoodsNode equip, bool animation)
    {
        _equip = equip;

        // SetResolve runs only for a non-null item. A false result also falls through to the empty
        // state, so an item with no resolve entry is never shown with details.
        if (_equip == null || !SetResolve())
        {
            Container.SetActive(false);
            // The list panel is shown and moved back only when it is hidden, so a list that is
            // already visible stays where it is.
            if (!EquipListPanel.IsShow)
            {
                EquipListPanel.Show();
                EquipListPanel.MoveTo(EquipListPanel.OriginPosition, null);
            }

            ButtonCancel.gameObject.SetActive(false);
            Container_None.SetActive(true);
            return;
        }
        Container_None.gameObject.SetActive(false);
        Container.gameObject.SetActive(true);
        ButtonCancel.gameObject.SetActive(true);

        Container.SetActive(true);
        EquipIcon.SetData(_equip);
        EquipName.text = _equip.Config.name;

        if (_equip.LocateHero == null)
        {
            EquipLocation.text = mySingleton<MyLanguageManager>.Instance.GetSysText("equip_unequipped");
        }
        else
        {
            // Puts the hero's name, wrapped in a color tag chosen by the hero's color, into the
            // localized equipped text.
            EquipLocation.text = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("equip_equipped"), string.Format("<color=#{0}>{1}</color>", _heroColors[(int)_equip.LocateHero.heroConfig.color], _equip.LocateHero.heroConfig.name));
        }

        SetProperties();

    }

    bool SetResolve()
    {
        if (_equip == null)
        {
            return false;
        }

        // The lookup key joins strengthen, color, subtype and star with commas. For example,
        // strengthen 5, color 3, subtype 2 and star 1 give "5,3,2,1".
        string key = _equip.Strengthen.ToString() + "," + (int)_equip.Config.color + "," + _equip.Config.subtype + "," + _equip.Star;
        GoodsResolveConfig config;
        if (MyGoodsManager.Instance.GoodsResolveList.TryGetValue(key, out config))
        {
            // Each reward slot shows only when its amount is positive.
            GoldItem.gameObject.SetActive(config.coin > 0);
            AwardItem.gameObject.SetActive(config.goods_num > 0);

            // Builds nodes only for display: the coin slot uses config.coin and the config of
            // goods id 1, and the item slot uses goods_tid and goods_num.
            GoldItem.SetData(new GoodsNode().Init(1, 1, config.coin, 0, 1, 0, MyGoodsManager.Instance.GetGoodsConfig(1), -1));
            AwardItem.SetData(new GoodsNode().Init(1, config.goods_tid, config.goods_num, 0, 1, 0, MyGoodsManager.Instance.GetGoodsConfig(config.goods_tid), -1));
            return true;
        }
        // With no matching config, both reward slots are hidden before returning false.
        GoldItem.gameObject.SetActive(false);
        AwardItem.gameObject.SetActive(false);
        return false;
    }

    void SetProperties()
    {
        string name = string.Empty;
        string value = string.Empty;
        string value_after = string.Empty;

        foreach (var _kv in _equip.FinalAttrs.attributes)
        {
            int key = _kv.Key;
            int _value = _kv.Value;
            // Attribute keys of zero or below are skipped. Names and values are joined with
            // newlines so each row lines up across the two text fields.
            if (key <= 0)
            {
                continue;
            }
            if (string.IsNullOrEmpty(name))
            {
                name = mySingleton<MyAttributesManager>.Instance.DescribeAttribute(key);
                value = mySingleton<MyAttributesManager>.Instance.DescribeAttributeValue(key, _value);
            }
            else
            {
                name = name + "\n" + mySingleton<MyAttributesManager>.Instance.DescribeAttribute(key);
                value = value + "\n" + mySingleton<MyAttributesManager>.Instance.DescribeAttributeValue(key, _value);
            }
        }

        // The suit property text goes below the attribute names, wrapped by BreakLine against
        // Property_Desc with a width argument of 100.
        Property_Desc.text = name + "\n" + MyGuildManage.BreakLine(GameUtility.GetSuitPropDesc(_equip, null, "{0}", "{0}"), Property_Desc, 100f);
        Property_Before.text = value;
    }

    public void SetEquipResolveResult(proto.m_goods_resolve_toc message)
    {
        // Reloads the backpack goods from the server, then clears the selection so the view does
        // not show the resolved item.
        mySingleton<MyNetManager>.Instance.goodsController.GetGoodsList(GoodsLocation.Backpack);
        SetEquip(null);
    }
}
