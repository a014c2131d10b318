/*
 * The tab is drawn by _RefreshSubUI from MyChargeManager: the gift's coin and goods, plus a label
 * and button chosen by FirstChargeState. It redraws on each show and on each FirstCharge track
 * event while enabled. The button either requests the award or opens the charge screen.
 */
using UnityEngine;

/// <summary>
/// 首充页 (a tab of the rank activity screen): the first-charge gift; its button takes the gift once a
/// purchase is paid, and opens the charge screen before.
/// </summary>
public class UICharge_First : UISubBase
{
    public int GiftId = 1;
    public TextMesh Desc;
    public TextMesh ButtonLabel;
    public tk2dUIItem Button;

    protected override void _Awake()
    {
        base._Awake();
        Button.OnClick += OnButton;
    }

    protected override void _SetShow()
    {
        base._SetShow();
        gameObject.SetActive(true);
        // Showing the tab records it as clicked and queues a FirstCharge track point before
        // Refresh draws it.
        mySingleton<MyChargeManager>.Instance.FirstChargeClicked = true;
        mySingleton<MyTrackPointManager>.Instance.EnqueueType(TrackPointType.FirstCharge);
        Refresh();
    }

    protected override void _SetHide()
    {
        base._SetHide();
        gameObject.SetActive(false);
    }

    protected override void _OnEnable()
    {
        // Added on enable and removed on disable, so the handler is hooked only while the tab is
        // enabled.
        mySingleton<MyTrackPointManager>.Instance.OnTrackDetect += OnTrackDetect;
    }

    protected override void _OnDisable()
    {
        mySingleton<MyTrackPointManager>.Instance.OnTrackDetect -= OnTrackDetect;
    }

    void OnTrackDetect(TrackPointType type)
    {
        if (type == TrackPointType.FirstCharge)
            Refresh();
    }

    protected override void _RefreshSubUI()
    {
        base._RefreshSubUI();
        GiftConfig gift = mySingleton<MyChargeManager>.Instance.GetGiftConfig(GiftId);
        string text = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("charge_first_gift"), gift.coin);
        // Example: coin 100, goods_id {7} and goods_num {5} give the formatted coin line, then a
        // new line with goods 7's name and " x5". goods_num is read at goods_id's index.
        for (int i = 0; i < gift.goods_id.Length; i++)
            text += "\n" + mySingleton<MyGoodsManager>.Instance.GetGoodsConfig(gift.goods_id[i]).name + " x" + gift.goods_num[i];
        Desc.text = text;
        MyChargeManager.FirstChargeStateDef state = mySingleton<MyChargeManager>.Instance.FirstChargeState;
        ButtonLabel.text = mySingleton<MyLanguageManager>.Instance.GetSysText("charge_first_" + state);
        Button.gameObject.SetActive(state != MyChargeManager.FirstChargeStateDef.awarded);
    }

    void OnButton()
    {
        if (mySingleton<MyChargeManager>.Instance.FirstChargeState == MyChargeManager.FirstChargeStateDef.avail)
            mySingleton<MyNetManager>.Instance.playerController.GetFirstChargeAward();
        else
            mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_ChargeMain);
    }
}
