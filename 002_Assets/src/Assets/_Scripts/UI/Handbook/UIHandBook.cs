/*
 * Each time the panel is activated it refills two grids: every hero from the hero manager, and
 * every goods collection of type Equip. Both grids share one click handler. It creates a new UI
 * layer and opens the hero or equip details screen. Through IHandbookDetails, that screen gets the
 * clicked item's hero or collection.
 */
using System.Collections.Generic;

/// <summary>
/// 图鉴：全部英雄和全部装备（未拥有的变暗）；点击一项在新的一层打开它的图鉴页
/// </summary>
public class UIHandBook : UIPanelBase
{
    /// <summary>一个图鉴页：显示一个英雄（HeroInfo）或一种装备（GoodsTypeCollection）</summary>
    public interface IHandbookDetails
    {
        void SetData(IGridDataHolder data);
    }

    public GridLayout Heroes;
    public GridLayout Equips;

    protected override void _Awake()
    {
        Heroes.OnItemClick += OnItemClick;
        Equips.OnItemClick += OnItemClick;
    }

    protected override void _OnActived()
    {
        // Every entry of GetHeroList is shown, with or without heroData.
        Heroes.SetData(new List<IGridDataHolder>(MyHeroManager.Instance.GetHeroList().Values));
        List<IGridDataHolder> equips = new List<IGridDataHolder>();
        // Only collections whose config type is Equip are kept, so other goods never appear here.
        MyGoodsManager.Instance.ForEachCollections(collection =>
        {
            if (collection.Config.type == GoodsType.Equip)
            {
                equips.Add(collection);
            }
        });
        Equips.SetData(equips);
    }

    private void OnItemClick(UIGridItem obj)
    {
        // The item's ItemType decides which details screen opens and whether it gets the Hero or
        // the Collection.
        UIHandbook_Item item = obj as UIHandbook_Item;
        MyUIManager.Instance.UI_Control.CreateLayer();
        if (item.ItemType == UIHandbook_Item.Type.Hero)
        {
            (MyUIManager.Instance.UI_Control.ShowUI(UIConfig.ui_Handbook_Hero) as IHandbookDetails).SetData(item.Hero);
        }
        else
        {
            (MyUIManager.Instance.UI_Control.ShowUI(UIConfig.ui_Handbook_Equip) as IHandbookDetails).SetData(item.Collection);
        }
    }
}

/// <summary>英雄图鉴的一个技能</summary>
public class UISkillItem : IGridDataHolder
{
    /// <summary>
    /// One grid entry pairs a skill's level config with the hero it belongs to.
    /// </summary>
    public SkillLvConfigInfo skill_config;
    public HeroInfo heroInfo;
}
