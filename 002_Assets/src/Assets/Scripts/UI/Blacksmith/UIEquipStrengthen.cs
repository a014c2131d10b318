/*
 * Equipment-strengthen tab. It lists the player's equipment and shows the selected item next to a
 * copy one strengthen level higher, with the cost of one level and of a one-key run up to the
 * player's level. SetEquip drives the display: it stores the selection, derives the next-level
 * copy, fills in coin and material costs, then compares attributes in SetProperties. The buttons
 * send strengthen requests through the goods controller. SetEquipStrenthenResult reloads the item
 * from the goods manager, redraws it and plays an effect on success, and each refresh rebuilds the
 * list and reapplies the current selection.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIEquipStrengthen : UISubBase
{
    public TextMesh Property_Desc;
    public TextMesh Property_Before;
    public TextMesh Property_After;
    public GameObject Arrow;
    public UIGoodsItem Equip;
    public tk2dUIItem Button_Strength;
    public tk2dUIItem Button_Onekey;
    public TextMesh Cost_OneTime;
    public TextMesh Cost_OneKey;
    public GameObject Cost1;
    public GameObject Cost2;
    public TextMesh Cost_OneTime2;
    public TextMesh Cost_OneKey2;
    public TextMesh Cost_OneTime2_Goods;
    public TextMesh Cost_OneKey2_Goods;
    public UIGoodsItem Cost_Goods1;
    public UIGoodsItem Cost_Goods2;
    public GridLayout EquipList;
    public TextMesh EquipName;
    public TextMesh EquipLocation;
    public GameObject Container;
    public GameObject Container_None;
    public UIMoving EquipListPanel;
    public GameObject Available;
    public GameObject Unavailable;

    /// <summary>
    /// The selected item. _equipAfter is a clone at Strengthen + 1, or null when no strengthen
    /// config exists for that level.
    /// </summary>
    GoodsNode _equipBefore;
    GoodsNode _equipAfter;
    bool _buttonEnabled;

    UIEffect effect;

    readonly List<IGridDataHolder> _list = new List<IGridDataHolder>();

    string[] _heroColors = new string[] { string.Empty, "ffffffff", "199409ff", "0a77a4ff", "990fb2ff", "e9640cff" };

    protected override void _Awake()
    {
        base._Awake();

        Button_Strength.OnClickUIItem += OnButtonClick;
        Button_Onekey.OnClickUIItem += OnButtonClick;
        EquipList.OnItemClick += OnEquipItemClick;
    }

    void OnEquipItemClick(UIGridItem obj)
    {
        if (IsShow)
        {
            UIBlacksmithEquipItem item = obj as UIBlacksmithEquipItem;
            SetEquip(item.GoodsNode);
        }
    }

    protected override void _SetShow()
    {
        gameObject.SetActive(true);
        ActiveUI();
    }

    protected override void _SetHide()
    {
        gameObject.SetActive(false);
        DeactiveUI();
    }

    protected override void _OnActived()
    {
        base._OnActived();
        EquipListPanel.Show();
        EquipListPanel.MoveTo(EquipListPanel.OriginPosition, null);
        SetEquip(null);
    }

    protected override void _OnDeactived()
    {
        base._OnDeactived();
        // Deactivation clears both the selection and the list, so reopening starts with nothing
        // selected.
        SetEquip(null);
        _list.Clear();
    }

    protected override void _RefreshSubUI()
    {
        _list.Clear();
        MyGoodsManager.Instance.ForEach(AddEquips);

        _list.Sort(Comparar);

        EquipList.SetData(_list, null);

        // Reapplies the selection so costs and their red/white colors use the current coin and
        // goods counts.
        SetEquip(_equipBefore);
    }

    void AddEquips(GoodsNode node)
    {
        if (node.Config.type == GoodsType.Equip && node.Config.subtype != (int)proto.EquipType.ornament && node.Config.subtype != (int)proto.EquipType.fashion)
        {
            _list.Add(node);
        }
    }

    /// <summary>
    /// Higher ranks come first: equipped before unequipped, then higher hero level when the items
    /// are on different heroes, then higher color value, then higher TypeId. For two unequipped
    /// items where a has color 4 and b has color 2, sort = 2 - 4 = -2, so a comes first.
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

    void OnButtonClick(tk2dUIItem item)
    {
        if (_equipAfter != null)
        {
            if (item == Button_Strength)
            {
                // Single strengthen sends the target level, which is the current level plus one.
                mySingleton<MyNetManager>.Instance.goodsController.GoodsStrengthen(_equipAfter.Id, _equipAfter.Strengthen);
            }
            else if (item == Button_Onekey)
            {
                VipConfig config = mySingleton<MyChargeManager>.Instance.GetVipConfig(mySingleton<PlayerInfo>.Instance.vip_level);
                VipConfig next = mySingleton<MyChargeManager>.Instance.GetVipConfigForFunc("stren_one_action", 1);
                // When the player's VIP config has one-key strengthen off and some VIP config
                // offers it, this shows a prompt naming that level. Ok opens the charge screen,
                // and no strengthen request is sent.
                if (config != null && config.stren_one_action == 0 && next != null)
                {
                    mySingleton<MyUIManager>.Instance.ShowMessageBox(string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("charge_vip_tint"), mySingleton<MyLanguageManager>.Instance.GetSysText("vip_tint_stren_onkey"), next.level), UIMessageBoxType.OkCancel, type =>
                    {
                        if (type == UIMessageBoxConfirmType.Ok)
                        {
                            mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_ChargeMain, (int)LayerDepth.NormalUI);
                        }
                    });
                    return;
                }

                // One-key asks for strengthening up to the player's level.
                mySingleton<MyNetManager>.Instance.goodsController.GoodsStrengthen(_equipAfter.Id, mySingleton<PlayerInfo>.Instance.level);

            }
        }
    }

    public void SetEquip(GoodsNode equip)
    {
        _equipBefore = equip;
        if (_equipBefore == null)
        {
            _equipAfter = null;
            Container.SetActive(false);
            Container_None.gameObject.SetActive(true);
            Container.gameObject.SetActive(false);
            return;
        }
        Container_None.gameObject.SetActive(false);
        Container.gameObject.SetActive(true);

        Container.SetActive(true);
        // A null result means the item is at its last configured level, and only Unavailable is
        // shown.
        _equipAfter = GetEquipAfterStrengthen(equip);
        EquipName.text = _equipBefore.Config.name;

        if (_equipBefore.LocateHero == null)
        {
            EquipLocation.text = mySingleton<MyLanguageManager>.Instance.GetSysText("equip_unequipped");
        }
        else
        {
            EquipLocation.text = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("equip_equipped"), string.Format("<color=#{0}>{1}</color>", _heroColors[(int)_equipBefore.LocateHero.heroConfig.color], _equipBefore.LocateHero.heroConfig.name));
        }

        Equip.SetData(_equipBefore);

        if (_equipAfter != null)
        {
            // This is the cost entry for the next level. It is reached only when
            // GetEquipAfterStrengthen found that entry, so s is set here.
            StrengthenNode s = mySingleton<MyAttributesManager>.Instance.GetStrengthenNode(_equipAfter.Config.subtype, _equipAfter.Config.color, _equipAfter.Strengthen);
            int lv = mySingleton<PlayerInfo>.Instance.level;

            Available.SetActive(true);
            Unavailable.SetActive(false);

            int strengthen = s.coin;
            int oneKeyNeedGoods = s.goods_num;
            // oneTimeNeedGoods keeps the next level's amount, while oneKeyNeedGoods grows in the
            // loop below.
            int oneTimeNeedGoods = s.goods_num;
            int goodsId = s.goods_tid;

            // Coin costs turn red when they are above the player's coin.
            Cost_OneTime.color = strengthen > mySingleton<PlayerInfo>.Instance.coin ? Color.red : Color.white;
            Cost_OneTime.text = strengthen.ToString();
            Cost_OneTime2.color = strengthen > mySingleton<PlayerInfo>.Instance.coin ? Color.red : Color.white;
            Cost_OneTime2.text = strengthen.ToString();

            // The one-key colors are reset to white so that the else branch shows a white 0.
            Cost_OneKey.color = Color.white;
            Cost_OneKey2.color = Color.white;

            // The one-key total starts with the next level's cost and adds each further level up
            // to the player's level, stopping at the first missing config. For example, at
            // strengthen 4 with player level 7, levels 5, 6 and 7 are summed.
            if (_equipAfter.Strengthen <= lv)
            {
                int i = _equipAfter.Strengthen + 1;
                while (i <= lv)
                {
                    s = mySingleton<MyAttributesManager>.Instance.GetStrengthenNode(_equipAfter.Config.subtype, _equipAfter.Config.color, i);
                    if (s == null)
                    {
                        break;
                    }
                    strengthen += s.coin;
                    oneKeyNeedGoods += s.goods_num;
                    i++;
                }

                Cost_OneKey.color = strengthen > mySingleton<PlayerInfo>.Instance.coin ? Color.red : Color.white;
                Cost_OneKey.text = strengthen.ToString();
                Cost_OneKey2.color = strengthen > mySingleton<PlayerInfo>.Instance.coin ? Color.red : Color.white;
                Cost_OneKey2.text = strengthen.ToString();
            }
            else
            {
                // When the next level is already above the player's level, one-key shows 0.
                Cost_OneKey.text = "0";
                Cost_OneKey2.text = "0";
            }

            // A positive goods_tid means the level also needs a material, so Cost2 (coin plus
            // goods) replaces Cost1 (coin only). The needed counts turn red when they are above
            // the count owned in the goods collection.
            if (goodsId > 0)
            {
                Cost1.SetActive(false);
                Cost2.SetActive(true);

                GoodsTypeCollection c = MyGoodsManager.Instance.GetCollection(goodsId);

                Cost_OneKey2_Goods.text = oneKeyNeedGoods.ToString();
                Cost_OneKey2_Goods.color = oneKeyNeedGoods > c.Count ? Color.red : Color.white;

                Cost_OneTime2_Goods.text = oneTimeNeedGoods.ToString();
                Cost_OneTime2_Goods.color = oneTimeNeedGoods > c.Count ? Color.red : Color.white;


                // Material icons are display-only nodes built from the collection's config.
                Cost_Goods1.SetData(new GoodsNode().Init(0, c.Config.id, 1, 0, 1, 0, c.Config, -1));
                Cost_Goods2.SetData(new GoodsNode().Init(0, c.Config.id, 1, 0, 1, 0, c.Config, -1));
            }
            else
            {
                Cost1.SetActive(true);
                Cost2.SetActive(false);
            }
        }
        else
        {
            Available.SetActive(false);
            Unavailable.SetActive(true);
        }
        SetProperties();
    }

    void SetProperties()
    {
        string name = string.Empty;
        string value = string.Empty;
        string value_after = string.Empty;

        foreach (var _kv in _equipBefore.FinalAttrs.attributes)
        {
            int key = _kv.Key;
            // Attribute key 0 is skipped.
            if (key == 0)
            {
                continue;
            }
            int _value = _kv.Value;
            if (string.IsNullOrEmpty(name))
            {
                name = mySingleton<MyAttributesManager>.Instance.DescribeAttribute(key) + ":";
                value = mySingleton<MyAttributesManager>.Instance.DescribeAttributeValue(key, _value);
                if (_equipAfter != null)
                {
                    // Reads the same key from the clone. The dictionary indexer requires the clone
                    // to carry every key the selected item has.
                    int val_after = _equipAfter.FinalAttrs.attributes[key];
                    if (val_after > _value)
                    {
                        // Values that rise after strengthening are tinted green.
                        value_after = "<color=#1d7506ff>" + mySingleton<MyAttributesManager>.Instance.DescribeAttributeValue(key, val_after) + "</color>";
                    }
                    else
                    {
                        value_after = mySingleton<MyAttributesManager>.Instance.DescribeAttributeValue(key, val_after);
                    }
                }
            }
            else
            {
                name = name + "\n" + mySingleton<MyAttributesManager>.Instance.DescribeAttribute(key) + ":";
                value = value + "\n" + mySingleton<MyAttributesManager>.Instance.DescribeAttributeValue(key, _value);
                if (_equipAfter != null)
                {
                    int val_after = _equipAfter.FinalAttrs.attributes[key];
                    if (val_after > _value)
                    {
                        value_after = value_after + "\n<color=#1d7506ff>" + mySingleton<MyAttributesManager>.Instance.DescribeAttributeValue(key, val_after) + "</color>";
                    }
                    else
                    {
                        value_after = value_after + "\n" + mySingleton<MyAttributesManager>.Instance.DescribeAttributeValue(key, val_after);
                    }
                }
            }
        }

        Property_Desc.text = name + "\n" + GameUtility.GetSuitPropDesc(_equipBefore, null, "{0}", "{0}");
        Property_Before.text = value;
        Property_After.text = value_after;

        if (_equipAfter != null)
        {
            Property_After.gameObject.SetActive(true);
            // Moves the arrow down by half the rendered height of the before column, keeping its x
            // and z.
            Arrow.transform.localPosition = new Vector3(Arrow.transform.localPosition.x, -Property_Before.renderer.bounds.size.y / 2, Arrow.transform.localPosition.z);
        }
        else
        {
            Property_After.gameObject.SetActive(false);
        }
    }

    GoodsNode GetEquipAfterStrengthen(GoodsNode equip)
    {
        // Looks up the config for Strengthen + 1. If there is none, the item has no further level.
        StrengthenNode s = mySingleton<MyAttributesManager>.Instance.GetStrengthenNode(equip.Config.subtype, equip.Config.color, equip.Strengthen + 1);
        if (s == null)
        {
            return null;
        }

        // Works on a clone so the selected node keeps its own strengthen value while the copy
        // carries the raised level.
        GoodsNode clone = equip.Clone();
        clone.Strengthen++;
        return clone;
    }

    public void SetEquipStrenthenResult(proto.m_goods_strengthen_toc message)
    {
        // Fetches the item again by id so the display uses the manager's data after the server
        // reply.
        GoodsNode equipAfter = MyGoodsManager.Instance.Get(_equipBefore.Id);
        SetEquip(equipAfter);

        if (message.result == (int)proto.ResultTips.succeed)
        {
            // Any previous effect is destroyed before a new one is created, so at most one plays
            // at a time.
            if (effect != null)
            {
                effect.Destroy();
                effect = null;
            }

            effect = UIFactory.Instance.CreateUIEffect(UIEffectType.equip_strengthen);
            effect.Play(Equip.transform, new Vector3(0, 0, 0));
        }

        Refresh();
    }
}
