/*
 * Popup that lists the player's equipment, leaving out ornament and fashion subtypes, and reports
 * which item is tapped. Each activation clears the list, refills it from the goods manager, sorts
 * it and hands it to the grid. A tapped item's goods node goes to EquipSelectCallback; when no
 * callback is set, the popup closes instead. Clicking any tk2dUIItem under UIMasks also closes it.
 */
using System;
using System.Collections.Generic;

public class UIBlacksmithEquips : UIPopBase
{
    public Action<GoodsNode> EquipSelectCallback;
    public GridLayout Content;
    public UnityEngine.GameObject UIMasks;

    List<IGridDataHolder> _list = new List<IGridDataHolder>();

    protected override void _Awake()
    {
        base._Awake();

        foreach (tk2dUIItem _ui in UIMasks.GetComponentsInChildren<tk2dUIItem>())
        {
            _ui.OnClick += Close;
            UnityEngine.Debug.Log(_ui.name);
        }
    }

    protected override void _OnActived()
    {
        base._OnActived();

        _list.Clear();
        MyGoodsManager.Instance.ForEach(AddEquips);

        _list.Sort(Comparar);

        Content.SetData(_list, null);
        Content.OnItemClick += OnContentItemClick;
    }

    private void OnContentItemClick(UIGridItem item)
    {
        if (EquipSelectCallback != null)
        {
            EquipSelectCallback((item as UIBlacksmithEquipItem).GoodsNode);
        }
        else
        {
            Close();
        }
    }

    void AddEquips(GoodsNode node)
    {
        if (node.Config.type == GoodsType.Equip && node.Config.subtype != (int)proto.EquipType.ornament && node.Config.subtype != (int)proto.EquipType.fashion)
        {
            _list.Add(node);
        }
    }

    /// <summary>
    /// Equipped items sort before unequipped ones: if only b is equipped, 2 - 1 = 1, so a goes
    /// after b. Items on different heroes are then ordered by higher hero level first, and any
    /// remaining tie puts the higher TypeId first.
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
            sort = b.TypeId - a.TypeId;
        }

        return sort;
    }

    public override void Dispose()
    {
        base.Dispose();

        Content.Clear();
        Content.ScrollableArea.Value = 0;
    }
}
