// Stands in for UIHandbook_Equip.cs while the handbook (step 12) is out of the build, with only what UIGoodsDetail
// calls: delete this file when UIHandbook_Equip.cs comes in.
public class UIHandbook_Equip : UIPanelBase
{
    public void SetData(IGridDataHolder data)
    {
    }
}
