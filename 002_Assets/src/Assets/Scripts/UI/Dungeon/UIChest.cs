using UnityEngine;

/// <summary>宝箱: the treasure box's free opens and price; open opens it. Opening it asks the server for the box.</summary>
public class UIChest : UIPanelBase
{
    public TextMesh TextFree;
    public TextMesh TextCost;
    public tk2dUIItem ButtonOpen;

    protected override void _Awake()
    {
        base._Awake();
        ButtonOpen.OnClick += () => mySingleton<MyNetManager>.Instance.goodsController.OpenTreasurebox();
    }

    protected override void _OnActived()
    {
        base._OnActived();
        // Info is requested on every activation. SetInfo fills the texts when the reply arrives.
        mySingleton<MyNetManager>.Instance.goodsController.GetTreasureboxInfo();
    }

    public void SetInfo(proto.t_goods_treasurebox_info info)
    {
        // The free count fills the first placeholder of the localized "chest_free" text.
        TextFree.text = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("chest_free"), info.free_times);
        TextCost.text = info.cost.ToString();
    }
}
