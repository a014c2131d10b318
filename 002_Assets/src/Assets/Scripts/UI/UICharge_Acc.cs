/*
 * Accumulated-charge tab: on every show it refills a reused list from the charge manager and binds
 * it to the grid. The description text is set once at awake.
 */
using System.Collections.Generic;

using UnityEngine;

public class UICharge_Acc : UISubBase
{
    public GridLayout Content;
    public TextMesh Desc;

    List<IGridDataHolder> _list = new List<IGridDataHolder>();

    protected override void _Awake()
    {
        base._Awake();
        Desc.text = mySingleton<MyLanguageManager>.Instance.GetSysText("charge_acc_desc");
    }

    protected override void _SetShow()
    {
        base._SetShow();

        gameObject.SetActive(true);
        Refresh();
    }

    protected override void _SetHide()
    {
        base._SetHide();
        gameObject.SetActive(false);
    }

    protected override void _RefreshSubUI()
    {
        base._RefreshSubUI();
        mySingleton<MyChargeManager>.Instance.GetChargeAccList(_list);
        Content.SetData(_list, null);
    }
}
