/*
 * Lists heroes for one goods item, and a click on a row asks the server to equip that item on that
 * hero. SetGoodsInfo must run before any click, because the click reads the goods it stored.
 */
using System.Collections.Generic;

/// <summary>
/// 选择英雄：列出已拥有的英雄，点击一个把物品装备给他
/// </summary>
public class UIConsumableHerolist : UIPopBase
{
    public GridLayout Content;
    private GoodsNode _goods;

    protected override void _Awake()
    {
        Content.OnItemClick += OnItemClick;
    }

    public void SetGoodsInfo(GoodsNode goods)
    {
        _goods = goods;
        List<IGridDataHolder> list = new List<IGridDataHolder>();
        foreach (HeroInfo hero in MyHeroManager.Instance.GetHeroList().Values)
        {
            // Heroes without heroData are left out of the list.
            if (hero.heroData != null)
            {
                list.Add(hero);
            }
        }
        Content.SetData(list);
    }

    private void OnItemClick(UIGridItem item)
    {
        mySingleton<MyNetManager>.Instance.heroController.HeroEquip((item as UIConsumableHeroItem).Hero.id, _goods.Id);
    }
}
