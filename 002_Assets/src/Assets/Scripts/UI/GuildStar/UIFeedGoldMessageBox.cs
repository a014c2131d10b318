/*
 * A confirmation popup for feeding gold, with a "don't ask again" toggle. ShowBox sets the text
 * and the callback. The close button and the mask report false and close the popup. OK reports
 * true but does not close, so the callback has to close it.
 */
using UnityEngine;

public class UIFeedGoldMessageBox : UIPopBase
{
    public tk2dUIItem CloseBtn;
    public tk2dUIItem OKbtn;
    public TextMesh Desc;
    public tk2dUIToggleControl IsChecked;
    public tk2dUIItem Mask;

    private BackMessage CallBack;

    protected override void _Awake()
    {
        base._Awake();
        Mask.OnClick += CloseBtn_OnClick;
        CloseBtn.OnClick += CloseBtn_OnClick;
        OKbtn.OnClick += OKbtn_OnClick;
    }

    void CloseBtn_OnClick()
    {
        if (CallBack != null)
        {
            CallBack(false);
        }
        Close();
    }

    void OKbtn_OnClick()
    {
        // Checking the toggle sets FeedMessageBox to false, and UIGuardFeedGold then sends feed
        // requests without asking.
        mySingleton<MyGuildManage>.Instance.FeedMessageBox = !IsChecked.IsOn;
        if (CallBack != null)
        {
            CallBack(true);
        }
    }

    public void ShowBox(string desc, BackMessage message)
    {
        Desc.text = desc;
        CallBack = message;
    }

    public delegate void BackMessage(bool choose);
}
