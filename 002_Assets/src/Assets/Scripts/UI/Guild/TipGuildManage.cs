/*
 * A floating tip that offers two actions on one guild member: kicking them out or handing over
 * guild leadership. _SetData stores the member record. Each button shows an OK/Cancel message box
 * built from a localized template filled with the member's nick. Only an OK reply sends the
 * matching request through the guild network controller. The tip hides itself as soon as the box
 * is shown, without waiting for the answer.
 */
using UnityEngine;

public class TipGuildManage : FloatingTips
{
    ManageItemData player;

    public tk2dUIItem KickBtn;
    public tk2dUIItem ConvertBtn;

    protected override void _Awake()
    {
        base._Awake();

        KickBtn.OnClickUIItem += KickBtn_OnClickUIItem;
        ConvertBtn.OnClickUIItem += ConvertBtn_OnClickUIItem;
    }

    // 转让帮主
    void ConvertBtn_OnClickUIItem(tk2dUIItem obj)
    {
        mySingleton<MyUIManager>.Instance.ShowMessageBox(
          string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("guild_messagebox_change_master"), player.nick)
          ,
          UIMessageBoxType.OkCancel,
                (type) =>
                {
                    if (type == UIMessageBoxConfirmType.Ok)
                    {
                        mySingleton<MyNetManager>.Instance.guildController.changeMaster(player.play_id);
                    }
                });

        Hide();
    }


    // 将成员踢出帮派
    private void KickBtn_OnClickUIItem(tk2dUIItem obj)
    {
        mySingleton<MyUIManager>.Instance.ShowMessageBox(
          string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("guild_messagebox_kick"), player.nick)
          ,
          UIMessageBoxType.OkCancel,
                (type) =>
                {
                    if (type == UIMessageBoxConfirmType.Ok)
                    {
                        mySingleton<MyNetManager>.Instance.guildController.kickGuild(player.play_id);
                    }
                });

        Hide();
    }


    protected override void _SetData(ITipData value)
    {
        // The as cast yields null for any other tip data type, and both click handlers read
        // player.nick without a check, so this data must be set before either button is used.
        player = (value as ManageItemData);
    }
}
