/*
 * Equipment star-upgrade sub-panel. Choosing an item from the equipment list (ornaments and
 * fashion are excluded) slides that list out and the material list in. Each material click
 * recomputes the projected star, coin cost, progress and attribute comparison on a clone of the
 * item. The upgrade button sends m_goods_upgrade_star_tos, and the server reply comes back through
 * SetEquipUpgradeResult, which reselects the item with a star-up effect. Update animates the
 * progress bar across star boundaries toward the projected state.
 */
using System;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;

using UnityEngine;

using proto;

public class UIEquipUpgrade : UISubBase
{
    public static UIEquipUpgrade Instance;

    public UIStars Stars;

    public TextMesh Property_Desc;
    public TextMesh Property_Before;
    public TextMesh Property_After;

    public UIGoodsItem EquipIcon;
    public TextMesh EquipName;

    public GridLayout Materials;

    public tk2dUIProgressBar Progress;
    public tk2dTextMesh ProgressText;

    public TextMesh CostText;
    public tk2dUIItem ButtonUpgrade;

    public GameObject Container;
    public GameObject Container_None;

    public GridLayout EquipList;

    public UIMoving EquipListPanel;
    public UIMoving MaterialListPanel;

    public tk2dUIItem ButtonCancel;

    public GameObject Arrow;
    public TextMesh EquipLocation;

    /// <summary>
    /// _equipBefore is the selected item itself; _equipAfter is a clone whose Star is advanced only
    /// for the preview.
    /// </summary>
    GoodsNode _equipBefore;
    GoodsNode _equipAfter;

    /// <summary>
    /// _expAdded comes from the chosen materials, _expTotal adds the item's own Exp, and
    /// _expAddable is what is still needed to reach the last configured star.
    /// </summary>
    int _expAdded;
    int _expTotal;
    int _expAddable;
    float _progress;
    int _cost;

    /// <summary>
    /// The star and fill the bar currently displays while it animates toward _equipAfter; _starMax
    /// is the highest star that has an upgrade config.
    /// </summary>
    int _effectStar;
    float _effectProgress;
    int _starMax;

    UIEffect effect;

    readonly List<IGridDataHolder> _data = new List<IGridDataHolder>();
    /// <summary>
    /// Materials the player has clicked; each entry's UsedCount decides how many are consumed, and
    /// entries at zero are skipped.
    /// </summary>
    readonly List<UIBlacksmithUpgradeData> _goodsUsed = new List<UIBlacksmithUpgradeData>();

    readonly List<IGridDataHolder> _list = new List<IGridDataHolder>();
    /// <summary>
    /// RGBA hex values for rich-text color tags, indexed by the hero's color value; index 0 is
    /// empty.
    /// </summary>
    string[] _heroColors = new string[]
    { string.Empty, "ffffffff", "199409ff", "0a77a4ff", "990fb2ff", "e9640cff" };

    protected override void _Awake()
    {
        base._Awake();

        _starMax = Stars.MaxValue = 5;
        Stars.SetValueWithoutAnimation(0);
        Stars.SetValue(5);

        Materials.OnItemClick += OnMaterialClick;
        ButtonUpgrade.OnClick += OnButtonClick;
        EquipList.OnItemClick += OnEquipItemClick;
        ButtonCancel.OnClick += OnCancelClick;
    }

    void OnCancelClick()
    {
        SetEquip(null);
    }

    void OnEquipItemClick(UIGridItem obj)
    {
        if (IsShow)
        {
            var item = obj as UIBlacksmithEquipItem;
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
        EquipListPanel.MoveTo(EquipListPanel.OriginPosition);
        MaterialListPanel.Hide();
        // The material panel is parked 1000 units to the right and slides in once an item is
        // chosen.
        MaterialListPanel.transform.localPosition = new Vector3(MaterialListPanel.OriginPosition.x + 1000f, MaterialListPanel.OriginPosition.y);

        SetEquip(null);
        Instance = this;
    }

    protected override void _OnDeactived()
    {
        base._OnDeactived();

        Instance = null;
    }

    public void SetEquip(GoodsNode equip)
    {
        SetEquip(equip, false);
    }

    /// <summary>
    /// A null item shows the empty state and swaps the panels back. Otherwise the exp to max star
    /// is summed over each star above the current one until no config exists. For example, at star
    /// 2 with nums 100, 200 and 300 for stars 3 to 5 and Exp 50: _expAddable = 600 - 50 = 550 and
    /// _starMax = 5. Stars is always driven with star minus one.
    /// </summary>
    public void SetEquip(GoodsNode equip, bool animation)
    {
        _equipBefore = equip;
        if (_equipBefore == null)
        {
            _equipAfter = null;
            Container.SetActive(false);

            if (MaterialListPanel.IsShow)
            {
                Vector3 pos = MaterialListPanel.OriginPosition;
                pos.x += 1000f;
                MaterialListPanel.MoveTo(pos, delegate()
                {
                    MaterialListPanel.Hide();
                });
            }

            if (!EquipListPanel.IsShow)
            {
                EquipListPanel.Show();
                EquipListPanel.MoveTo(EquipListPanel.OriginPosition, null);
            }

            ButtonCancel.gameObject.SetActive(false);
            Container_None.gameObject.SetActive(true);
            Container.gameObject.SetActive(false);
            return;
        }

        Container_None.gameObject.SetActive(false);
        Container.gameObject.SetActive(true);
        ButtonCancel.gameObject.SetActive(true);
        Container.SetActive(true);
        _equipAfter = _equipBefore.Clone();

        EquipIcon.SetData(_equipBefore);

        EquipName.text = _equipBefore.Config.name;
        if (_equipBefore.LocateHero == null)
        {
            EquipLocation.text = mySingleton<MyLanguageManager>.Instance.GetSysText("equip_unequipped");
        }
        else
        {
            EquipLocation.text =
                string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("equip_equipped"),
                    string.Format("<color=#{0}>{1}</color>", _heroColors[(int)_equipBefore.LocateHero.heroConfig.color],
                        _equipBefore.LocateHero.heroConfig.name));
        }

        _expAddable = 0;
        var star = _equipBefore.Star + 1;
        _effectStar = _equipBefore.Star;
        GoodsUpgradeConfig config;
        while ((config = mySingleton<MyAttributesManager>.Instance.GetGoodsUpgradeConfig(_equipBefore.Config.color, star)) != null)
        {
            _expAddable += config.num;
            star++;
        }
        _starMax = star - 1;

        _expAddable -= _equipBefore.Exp;

        EquipName.text = _equipBefore.Config.name;

        // convert exp to star and progress
        config = mySingleton<MyAttributesManager>.Instance.GetGoodsUpgradeConfig(_equipBefore.Config.color, _equipBefore.Star + 1);
        // The fill toward the next star; at max star there is no config, so the bar shows full.
        _effectProgress = config == null ? 1f : (float)_equipBefore.Exp / (float)config.num;

        Stars.MaxValue = _starMax - 1;
        Progress.Value = _effectProgress;

        if (animation)
        {
            Stars.SetValueWithoutAnimation(_equipBefore.Star - 1);
            if (effect != null)
            {
                effect.Destroy();
                effect = null;
            }
            effect = UIFactory.Instance.CreateUIEffect(UIEffectType.equip_starup);
            effect.Play(EquipIcon.transform, new Vector3(0, 0, 0));
        }
        else
        {
            Stars.SetValueWithoutAnimation(_equipBefore.Star - 1);
        }

        // SetUpgradeMaterials clears _goodsUsed, so switching items drops the earlier material
        // choice before progress and properties are recomputed.
        SetUpgradeMaterials();
        SetUpgradeProgress();
        SetProperties();

        if (!MaterialListPanel.IsShow)
        {
            MaterialListPanel.Show();
            MaterialListPanel.transform.localPosition = new Vector3(MaterialListPanel.OriginPosition.x + 1000f, MaterialListPanel.OriginPosition.y, 0);
            MaterialListPanel.MoveTo(MaterialListPanel.OriginPosition, null);
        }

        if (EquipListPanel.IsShow)
        {
            var pos = new Vector3(EquipListPanel.OriginPosition.x + 1000f, EquipListPanel.OriginPosition.y, 0);
            EquipListPanel.MoveTo(pos, delegate()
            {
                EquipListPanel.Hide();
            });
        }
    }

    protected override void _RefreshSubUI()
    {
        _list.Clear();

        MyGoodsManager.Instance.ForEach(AddEquips);

        _list.Sort(Comparar);

        EquipList.SetData(_list, null);
    }

    void AddEquips(GoodsNode node)
    {
        if (node.Config.type == GoodsType.Equip && node.Config.subtype != (int)proto.EquipType.ornament && node.Config.subtype != (int)proto.EquipType.fashion)
            _list.Add(node);
    }

    /// <summary>
    /// Equipped items come first. Items on different heroes are ordered by higher hero level, then
    /// by higher color, then by higher TypeId. Subtracting x from y gives descending order: an
    /// equipped y against an unequipped x yields 2 - 1 = 1, so y sorts first.
    /// </summary>
    int Comparar(IGridDataHolder xx, IGridDataHolder yy)
    {
        var x = xx as GoodsNode;
        var y = yy as GoodsNode;
        // locked comparision
        var n = (y.LocateHero != null ? 2 : 1) - (x.LocateHero != null ? 2 : 1);

        // locked hero level comparision
        if (n == 0 && y.LocateHero != null && x.LocateHero != y.LocateHero)
            n = y.LocateHero.heroData.level - x.LocateHero.heroData.level;

        if (n == 0)
            n = (int)y.Config.color - (int)x.Config.color;

        if (n == 0)
            n = y.TypeId - x.TypeId;

        return n;
    }

    /// <summary>
    /// Only entries with a positive count go into the request. _goodsUsed is cleared before
    /// validation, so a rejected attempt also drops the selection.
    /// </summary>
    void OnButtonClick()
    {
        if (_goodsUsed.Count == 0)
            return;
        if (_equipBefore == null)
            return;
        var tos = new m_goods_upgrade_star_tos();
        tos.goods_id = _equipBefore.Id;
        foreach (var data in _goodsUsed)
        {
            if (data.UsedCount > 0)
            {
                tos.goods_list.Add(new p_goods_list()
                {
                    goods_id = data.Goods.Id,
                    num = data.UsedCount
                });
            }
        }
        _goodsUsed.Clear();
        if (tos.goods_id == 0)
        {
            mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetSysText("equip_upgrade_invaildequip"));
        }
        else if (tos.goods_list.Count == 0)
        {
            mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetSysText("equip_upgrade_invaildmaterial"));
        }
        else
        {
            mySingleton<MyNetManager>.Instance.goodsController.GoodsUpgrade(tos);
        }
    }

    /// <summary>
    /// Entries are added once, by reference; the chosen count lives in data.UsedCount, so a repeat
    /// click only triggers a recompute.
    /// </summary>
    void OnMaterialClick(UIGridItem item)
    {
        var data = (item as UIBlacksmithUpgradeItem).GoodsData;

        if (!_goodsUsed.Contains(data))
            _goodsUsed.Add(data);

        SetUpgradeProgress();

        SetProperties();
    }

    /// <summary>
    /// Equipment used as material is worth its own star's config num plus its Exp; other goods are
    /// worth Config.exp. Each value is multiplied by its count. Stars are then climbed while the
    /// total covers the next star's num, adding consume_value to the cost. Example: star 2, Exp 50,
    /// 300 exp from materials, nums 100/200/300 give total 350, then 250 after star 3, then 50
    /// after star 4, which is below 300. Result: star 4, progress 50/300.
    /// </summary>
    void SetUpgradeProgress()
    {
        GoodsUpgradeConfig config = null;
        _expAdded = 0;
        foreach (var item in _goodsUsed)
        {
            if (item.UsedCount <= 0)
                continue;
            var type = item.Goods.Config.type;

            if (type == GoodsType.Equip)
            {
                config = mySingleton<MyAttributesManager>.Instance.GetGoodsUpgradeConfig(item.Goods.Config.color, item.Goods.Star);
                _expAdded += (config.num + item.Goods.Exp) * item.UsedCount;
                continue;
            }

            _expAdded += item.Goods.Config.exp * item.UsedCount;
        }
        _expTotal = _expAdded + _equipBefore.Exp;

        _equipAfter.Star = _equipBefore.Star;
        var total = _expTotal;
        _cost = 0;
        while ((config = mySingleton<MyAttributesManager>.Instance.GetGoodsUpgradeConfig(_equipAfter.Config.color, _equipAfter.Star + 1)) != null
            && total >= config.num)
        {
            total -= config.num;
            _cost += config.consume_value;
            ++_equipAfter.Star;
        }

        // The star display animates upward but drops back instantly.
        if (Stars.Value < _equipAfter.Star - 1)
        {
            Stars.SetValue(_equipAfter.Star - 1);
        }
        else if (Stars.Value > _equipAfter.Star - 1)
        {
            Stars.SetValueWithoutAnimation(_equipAfter.Star - 1);
        }
        CostText.text = _cost > mySingleton<PlayerInfo>.Instance.coin ?
            string.Format("<color=#ee1111ff>{0}</color>", _cost) : _cost.ToString();
        // Called after Star changes and before SetProperties reads _equipAfter.FinalAttrs.
        _equipAfter.SetBaseDirty();

        // After the loop, config holds the next unreached star, or null at max, which shows "MAX".
        if (config != null)
        {
            _progress = (float)total / (float)config.num;
            ProgressText.text = total + "/" + config.num;
        }
        else
        {
            _progress = 1;
            ProgressText.text = "MAX";
        }
    }

    /// <summary>
    /// Candidates are goods on no hero: consumables of subtype 13, fragments, and any other
    /// non-fashion, non-ornament equipment. They are sorted ascending by type, color, then
    /// strengthen and star for equipment, then TypeId.
    /// </summary>
    void SetUpgradeMaterials()
    {
        _data.Clear();
        _goodsUsed.Clear();
        if (_equipBefore == null)
            return;

        MyGoodsManager.Instance.ForEach(
                    (node) =>
                    {
                        if (node.HeroID > 0) return;
                        if (node.Config.type == GoodsType.Consumable && node.Config.subtype == 13)
                            _data.Add(new UIBlacksmithUpgradeData() { Goods = node });
                        else if (node.Config.type == GoodsType.Fragments)
                            _data.Add(new UIBlacksmithUpgradeData() { Goods = node });
                        else if (node.Config.type == GoodsType.Equip
                            && node.Id != _equipBefore.Id
                            && (node.Config.subtype != (int)proto.EquipType.fashion
                            && node.Config.subtype != (int)proto.EquipType.ornament
                            ))
                            _data.Add(new UIBlacksmithUpgradeData() { Goods = node });
                    });

        _data.Sort((x, y) =>
        {
            var a = x as UIBlacksmithUpgradeData;
            var b = y as UIBlacksmithUpgradeData;

            var n = (int)a.Goods.Config.type - (int)b.Goods.Config.type;

            if (n == 0)
                n = (int)a.Goods.Config.color - (int)b.Goods.Config.color;

            if (n == 0 && a.Goods.Config.type == GoodsType.Equip)
            {
                n = a.Goods.Strengthen - b.Goods.Strengthen;
                if (n == 0)
                    n = a.Goods.Star - b.Goods.Star;
            }

            if (n == 0)
                n = a.Goods.TypeId - b.Goods.TypeId;

            return n;
        });
        Materials.SetData(_data, null);
    }

    /// <summary>
    /// Builds three newline-aligned columns: attribute names, current values and projected values,
    /// with a projected value shown in green when it is higher. Attribute id 0 is skipped, and the
    /// suit description is appended to the names.
    /// </summary>
    void SetProperties()
    {
        string resultStr = string.Empty;
        string valueStr = string.Empty;
        string newStr = string.Empty;

        int attrID, value;
        foreach (var attr in this._equipBefore.FinalAttrs.attributes)
        {
            attrID = attr.Key;
            if (attrID == 0)
                continue;
            value = attr.Value;
            if (string.IsNullOrEmpty(resultStr))
            {
                resultStr = mySingleton<MyAttributesManager>.Instance.DescribeAttribute(attrID) + ":";
                valueStr = mySingleton<MyAttributesManager>.Instance.DescribeAttributeValue(attrID, value);

                if (_equipAfter != null)
                {
                    int newValue = _equipAfter.FinalAttrs.attributes[attrID];
                    if (newValue > value)
                    {
                        newStr = "<color=#1d7506ff>"
                            + mySingleton<MyAttributesManager>.Instance.DescribeAttributeValue(attrID, newValue)
                            + "</color>";
                    }
                    else
                    {
                        newStr = mySingleton<MyAttributesManager>.Instance.DescribeAttributeValue(attrID, newValue);
                    }
                }
            }
            else
            {
                resultStr += "\n" + mySingleton<MyAttributesManager>.Instance.DescribeAttribute(attrID) + ":";
                valueStr += "\n" + mySingleton<MyAttributesManager>.Instance.DescribeAttributeValue(attrID, value);
                if (_equipAfter != null)
                {
                    int newValue = _equipAfter.FinalAttrs.attributes[attrID];
                    if (newValue > value)
                    {
                        newStr += "\n<color=#1d7506ff>"
                            + mySingleton<MyAttributesManager>.Instance.DescribeAttributeValue(attrID, newValue)
                            + "</color>";
                    }
                    else
                    {
                        newStr += "\n" + mySingleton<MyAttributesManager>.Instance.DescribeAttributeValue(attrID, newValue);
                    }
                }
            }
        }

        Property_Desc.text = resultStr + "\n" + GameUtility.GetSuitPropDesc(_equipBefore, null, "{0}", "{0}");
        Property_Before.text = valueStr;
        Property_After.text = newStr;
        Property_After.gameObject.SetActive(_equipAfter.Star != _equipBefore.Star);

        if (_equipAfter != null)
        {
            Property_After.gameObject.SetActive(true);
            // The arrow sits at half the height of the current-value column, below its origin.
            Arrow.transform.localPosition = new Vector3(Arrow.transform.localPosition.x,
                -Property_Before.renderer.bounds.size.y / 2, Arrow.transform.localPosition.z);
        }
        else
        {
            Property_After.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// When the projected star is above the displayed one, the bar fills to 1, steps up and
    /// restarts at 0; at _starMax it stays full. When it is below, the bar drains to 0, steps down
    /// and resumes from 1. When they are equal, it eases toward _progress.
    /// </summary>
    private void Update()
    {
        if (_equipAfter == null) return;
        float target = 1f;
        if (_effectStar < _equipAfter.Star)
        {
            target = 1f;
            if (_effectProgress == target)
            {
                ++_effectStar;
                if (_effectStar != _starMax) _effectProgress = 0f;
                Progress.Value = _effectProgress;
                return;
            }
        }
        else if (_effectStar > _equipAfter.Star)
        {
            if (_effectStar != _starMax) target = 0f;
            if (_effectProgress == target)
            {
                target = 1f;
                _effectProgress = 1f;
                --_effectStar;
                Progress.Value = _effectProgress;
                return;
            }
        }
        else
        {
            target = _progress;
        }

        // The bar snaps within 0.01. Lerp speed is 4 × (star gap + 1) × deltaTime, so a gap of 2
        // gives 12 × deltaTime.
        if (Mathf.Abs(target - _effectProgress) <= 0.01f)
            _effectProgress = target;
        else
            _effectProgress = Mathf.Lerp(_effectProgress, target, Time.deltaTime * (Mathf.Abs(_effectStar - _equipAfter.Star) + 1) * 4);
        if (Progress.Value != _effectProgress)
            Progress.Value = _effectProgress;
    }

    public void SetEquipUpgradeResult(proto.m_goods_upgrade_star_toc message)
    {
        SetEquip(MyGoodsManager.Instance.Get(message.goods_id), true);
        Refresh();
    }

    public override void Dispose()
    {
        base.Dispose();
        Materials.Clear();
        _data.Clear();
        _goodsUsed.Clear();
    }

    /// <summary>
    /// Addable while the chosen exp stays below what the last star needs; Added once any exp is
    /// chosen.
    /// </summary>
    public bool MaterialAddable { get { return _expAddable - _expAdded > 0; } }
    public bool MaterialAdded { get { return _expAdded > 0; } }
}

/// <summary>
/// Grid data pairing a material with how many of it are chosen for the upgrade.
/// </summary>
public class UIBlacksmithUpgradeData : IGridDataHolder
{
    public GoodsNode Goods;
    public int UsedCount;
}
