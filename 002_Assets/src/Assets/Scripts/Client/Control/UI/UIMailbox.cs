/*
 * Mailbox popup that fills its grid from MyMailManager's mail list each time it activates and
 * empties the grid when it deactivates. UpdateMailbox also refreshes an open box.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIMailbox : UIPopBase {

    public GridLayout Content;

    public tk2dUIItem ButtonClose;

    public TextMesh Title;

    protected override void _Awake() {
        base._Awake();
        ButtonClose.OnClick += Close;
        Title.text = mySingleton<MyLanguageManager>.Instance.GetSysText("mail_title");
    }

    /// <summary>
    /// Reused on every refresh; each MailItem is passed to the grid as an IGridDataHolder.
    /// </summary>
    private readonly List<IGridDataHolder> _listData = new List<IGridDataHolder>();

    protected override void _OnActived() {
        base._OnActived();

        UpdateMailbox();
    }

    protected override void _OnDeactived() {
        base._OnDeactived();
        _listData.Clear();
        Content.SetData(_listData);
    }

    public void UpdateMailbox() {
        _listData.Clear();
        List<MailItem> list = mySingleton<MyMailManager>.Instance.GetMailList();
        foreach (MailItem data in list) {
            _listData.Add(data);
        }
        Content.SetData(_listData);
    }
}
