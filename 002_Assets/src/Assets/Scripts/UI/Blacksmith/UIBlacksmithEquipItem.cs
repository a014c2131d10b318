/*
 * Fills one grid cell with a goods item. DoSetData keeps the GoodsNode for the GoodsNode property,
 * passes it to the icon, and shows the hero marker only when HeroID is non-zero. A click passes
 * the cell itself to the inherited OnClick callback.
 */
using UnityEngine;

public class UIBlacksmithEquipItem : UIGridItem
{
    public tk2dUIItem UIItem;

    public tk2dSprite HeroIcon;

    public UIGoodsItem Icon;

    private GoodsNode _goods;

    private void Awake()
    {
        UIItem.OnClick += OnItemClick;
    }

    private void OnItemClick()
    {
        if (OnClick != null)
        {
            OnClick(this);
        }
    }

    public GoodsNode GoodsNode
    {
        get { return _goods; }
    }

    protected override void DoSetData(IGridDataHolder data)
    {
        base.DoSetData(data);
        _goods = data as GoodsNode;
        // Data that is not a GoodsNode leaves the icon and hero marker unchanged.
        if (_goods == null)
        {
            return;
        }
        Icon.SetData(_goods);

        if (_goods.HeroID == 0)
        {
            HeroIcon.gameObject.SetActive(false);
        }else
        {
            HeroIcon.gameObject.SetActive(true);
        }
    }
}
