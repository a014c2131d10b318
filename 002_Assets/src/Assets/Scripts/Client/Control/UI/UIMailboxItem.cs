/*
 * Grid row for one mail. DoSetData shows the read or unread marker, an attachment icon, the title,
 * the sender and the send date. Clicking the row opens the mail content popup with this row's
 * mail.
 */
using UnityEngine;

public class UIMailboxItem : UIGridItem {

    public GameObject Read;
    public GameObject Unread;

    public tk2dUIItem UIItem;

    public TextMesh Title;
    public TextMesh Sender;
    public TextMesh SendDate;

    public tk2dSprite Icon;
    public tk2dSprite Color;
    

    void Awake() {
        UIItem.OnClick += OnUIClick;
    }

    private MailItem _data;
    protected override void DoSetData(IGridDataHolder data) {
        _data = data as MailItem;

        // Data that is not a MailItem leaves _data null and the row unchanged; a later click then
        // passes null to the popup.
        if (_data == null) return;

        if (_data.HasRead()) {
            Read.SetActive(true);
            Unread.SetActive(false);
        } else {
            Read.SetActive(false);
            Unread.SetActive(true);
        }

        // The icon and a colour frame from the goods config are shown only when the first attached
        // goods has a template id of 100 or more; otherwise frame 1 is shown and the icon is
        // hidden.
        if (_data.HasAttachments() && _data.content.mail_goods.Count > 0 && _data.content.mail_goods[0].goods_tid >= 100) {
            Icon.gameObject.SetActive(true);
            GoodsConfig goodsCfg = MyGoodsManager.Instance.GetGoodsConfig(_data.content.mail_goods[0].goods_tid);
            Icon.SetSprite(mySingleton<MyResourceManager>.Instance.GetGoodsAtlas(), "Item" + goodsCfg.icon);
            Color.SetSprite("equip_frame_" + (int)goodsCfg.color);
        } else {
            Color.SetSprite("equip_frame_" + 1);
            Icon.gameObject.SetActive(false);
        }
        

        Title.text = _data.content.title;
        Sender.text = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("mail_sender"), _data.content.from);
        // Month, day and year fill placeholders 0, 1 and 2 of the localized format.
        SendDate.text = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("mail_datetime"),
            _data.SendDateTime.Month, _data.SendDateTime.Day, _data.SendDateTime.Year);
    }

    void OnUIClick() {
		((UIMailboxContent) mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_MailboxContent)).SetMailContent(_data);
    }
}
