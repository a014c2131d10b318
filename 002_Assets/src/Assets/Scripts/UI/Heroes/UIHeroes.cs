/*
 * Lists the owned heroes and shows the chosen hero's details and equipment. On activation HeroList
 * gets the heroes that have heroData, and the first is picked if none is chosen yet. A slot click
 * opens Equips for that slot, and a goods click fills the comparison; for owned goods it opens the
 * menu whose OK sends the equip request. Showing the panel queues each consumable of sub-type 11
 * onto one UICardAcquired screen, and UpdateGoodsModule redraws after equipment changes.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>英雄界面的子面板（标记接口）：显示一个英雄</summary>
public interface IHeroesSubPanel
{
}

/// <summary>英雄详情的附加面板（未用）</summary>
public class HeroDetailSubUI : MonoBehaviour
{
}

/// <summary>
/// 英雄（招募界面）：已拥有英雄的列表和所选英雄的详情；点装备位打开该部位的装备选择，选中一件可比较属性并装备。
/// 打开时背包里的英雄卡逐张在UICardAcquired里使用。
/// </summary>
public class UIHeroes : UIPanelBase, IGoodsModule
{
    /// <summary>
    /// Set in Awake and cleared in Dispose.
    /// </summary>
    public static UIHeroes Instance;

    public GridLayout HeroList;
    public UIHeroes_Details Details;
    public UIHeroes_Equips Equips;
    public UIHeroes_EquipMenu MenuListEquip;

    private HeroInfo _hero;
    /// <summary>
    /// The slot whose equipment choice is open; null once it is closed.
    /// </summary>
    private UIHeroDetails_GoodsItem _slot;

    protected override void _Awake()
    {
        Instance = this;
        HeroList.OnItemClick += item => SetHero((item as UIConsumableHeroItem).Hero);
        Details.OnSelected += OnSlotSelected;
        Equips.OnSelectEquip += OnEquipSelected;
    }

    protected override void _OnActived()
    {
        List<IGridDataHolder> list = new List<IGridDataHolder>();
        foreach (HeroInfo hero in MyHeroManager.Instance.GetHeroList().Values)
        {
            if (hero.heroData != null)
            {
                list.Add(hero);
            }
        }
        HeroList.SetData(list);
        // A hero chosen earlier stays chosen when the panel is activated again.
        if (_hero == null && list.Count > 0)
        {
            SetHero(list[0] as HeroInfo);
        }
    }

    protected override void _SetShow()
    {
        base._SetShow();
        UICardAcquired cards = null;
        MyGoodsManager.Instance.ForEach(node =>
        {
            if (node.Config.type == GoodsType.Consumable && node.Config.subtype == 11)
            {
                if (cards == null)
                {
                    // Opened at the first match only; every match is then queued on the same
                    // screen.
                    cards = MyUIManager.Instance.UI_Control.ShowUI(UIConfig.ui_CardAcquired) as UICardAcquired;
                }
                cards.ShowCardAcquired(node);
            }
        });
        if (cards != null)
        {
            cards.ActiveUI();   // ShowUI activated it empty: activated again it shows the first card
        }
    }

    public override void Dispose()
    {
        base.Dispose();
        Details.ClearAvatar();
        Instance = null;
    }

    private void SetHero(HeroInfo hero)
    {
        _hero = hero;
        Details.Show();
        Details.SetHero(hero);
        Details.LoadAvatar();
        Details.ClearSelect();
    }

    private void OnSlotSelected(UIHeroDetails_GoodsItem slot)
    {
        _slot = slot;
        MenuListEquip.Hide();
        if (slot == null)
        {
            Equips.Hide();
            return;
        }
        Equips.Show();
        Equips.SetHero(_hero);
        Equips.SetEquip(slot.EquipSubType);
        // The hero's equips are indexed by sub-type minus 10, e.g. sub-type 12 reads equips[2].
        Equips.SetCurrentEquip(MyGoodsManager.Instance.Get(_hero.heroData.equips[slot.EquipSubType - 10].id));
        Equips.SetCompareEquip(null);
    }

    private void OnEquipSelected(UIHeroes_EquipsGoods item)
    {
        GoodsNode node = item == null ? null : item.GoodsData.Node;
        // Owned goods are compared as themselves, others through their simulated goods; a null
        // item clears the comparison.
        Equips.SetCompareEquip(item == null ? null : node ?? item.GoodsData.SimulateGoods);
        if (node != null)
        {
            // Only owned goods get the action menu.
            MenuListEquip.SetFocus(item.transform, OnMenuAction, node);
        }
        else
        {
            MenuListEquip.Hide();
        }
    }

    private void OnMenuAction(UIHeroes_EquipMenu.CallbackAction action, object data)
    {
        MenuListEquip.Hide();
        if (action == UIHeroes_EquipMenu.CallbackAction.ok)
        {
            mySingleton<MyNetManager>.Instance.heroController.HeroEquip(_hero.id, (data as GoodsNode).Id);
        }
    }

    // 装备变化：详情刷新，打开着的装备选择换成新的当前装备
    public void UpdateGoodsModule()
    {
        if (_hero == null)
        {
            return;
        }
        Details.Refresh();
        if (_slot != null)
        {
            // Reopening the slot shows the new current equipment and clears the comparison.
            OnSlotSelected(_slot);
        }
    }
}
