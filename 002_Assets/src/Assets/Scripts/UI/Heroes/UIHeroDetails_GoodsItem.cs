/*
 * Shows the goods worn in one equipment slot: if the goods manager knows the equip id, its icon is
 * shown, otherwise only the empty frame; clicks go to OnClick.
 */
using System;
using UnityEngine;

/// <summary>英雄详情的一个装备位（部位EquipSubType 10..15）：穿着的装备，空位只显示底框；点击调用OnClick</summary>
public class UIHeroDetails_GoodsItem : MonoBehaviour
{
    public int EquipSubType;
    public UIGoodsItem Icon;
    public tk2dUIItem UIItem;

    public Action<UIHeroDetails_GoodsItem> OnClick;

    void Awake()
    {
        UIItem.OnClick += () => { if (OnClick != null) OnClick(this); };
    }

    public void SetData(proto.p_hero_equip equip)
    {
        GoodsNode goods = MyGoodsManager.Instance.Get(equip.id);
        Icon.gameObject.SetActive(goods != null);
        if (goods != null)
        {
            Icon.SetData(goods);
        }
    }
}
