using UnityEngine;

/// <summary>累充奖励的一行: available rows can be taken (the request sends the row's id), others say their state.</summary>
public class UIChargeAccItem : UIGridItem
{
    public TextMesh Name;
    public TextMesh Desc;
    public TextMesh State;
    public tk2dUIItem ButtonGet;

    ChargeAccItemData _data;

    void Awake()
    {
        ButtonGet.OnClick += () => mySingleton<MyNetManager>.Instance.playerController.GetChargeAccAward(_data.config.id);
    }

    protected override void DoSetData(IGridDataHolder data)
    {
        _data = data as ChargeAccItemData;
        Name.text = _data.config.name;
        Desc.text = _data.config.desc;
        State.text = mySingleton<MyLanguageManager>.Instance.GetSysText("charge_acc_" + _data.state);
        ButtonGet.gameObject.SetActive(_data.state == MyChargeManager.ChargeItemState.avail);
    }
}
