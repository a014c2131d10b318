/*
 * Shows every owned item in a grid and keeps a detail pane on the selected one, rebuilding both on
 * activation and whenever goods change.
 */
using System.Collections.Generic;

/// <summary>
/// 背包：全部物品的网格，点击一件在UIGoodsDetail里显示其详情；物品变化时刷新
/// </summary>
public class UIBackpack : UIPanelBase, IGoodsModule
{
    public GridLayout Content;
    public UIGoodsDetail Detail;
    public tk2dUIItem ButtonClose;

    protected override void _Awake()
    {
        Content.OnItemClick += OnItemClick;
        ButtonClose.OnClick += Close;
    }

    protected override void _OnActived()
    {
        UpdateGoodsModule();
    }

    public void UpdateGoodsModule()
    {
        List<IGridDataHolder> list = new List<IGridDataHolder>();
        MyGoodsManager.Instance.ForEach(list.Add);
        Content.SetData(list);
        if (Detail.Info != null)
        {
            // Re-fetches the shown item by ID for fresh data; if the item is gone, Get returns
            // null and that null is passed on.
            Detail.SetDetail(MyGoodsManager.Instance.Get(Detail.Info.Id));
        }
    }

    private void OnItemClick(UIGridItem item)
    {
        Detail.SetDetail((item as UIGoodsItem).GoodsData);
    }
}
