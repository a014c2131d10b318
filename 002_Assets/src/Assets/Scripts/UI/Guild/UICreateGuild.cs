/*
 * A guild creation panel that works on the pending CreateGuildData held by the guild manager
 * singleton (name, notice and icon). Editing happens elsewhere, through setInputText and the icon
 * popup, and this panel redraws from that data each time it is activated. Localized placeholder
 * texts are shown when a field is empty. The edit handlers compare the shown text against those
 * placeholders so that the editor opens empty instead of showing the placeholder. Create validates
 * the name and notice, confirms the gold cost in a message box and then sends the request;
 * setGuild handles the server reply.
 */
using System;
using System.Collections.Generic;
using Misc.Core.Signals;
using UnityEngine;

public class UICreateGuild : UIPanelBase
{
    public tk2dUIItem NameInput;
    public tk2dUIItem NoticeInput;
    public TextMesh NameText;
    public TextMesh NoticeText;
    public tk2dClippedSprite HeadIcon;
    public tk2dUIItem HeadBtn;
    public tk2dUIItem Create_Btn;
    public TextMesh Content;


    /// <summary>
    /// Holds either the stored guild name or the unwrapped empty-name placeholder.
    /// NameInput_OnClickUIItem compares against that placeholder to tell the two apart.
    /// </summary>
    string name;

    protected override void _Awake()
    {
        HeadBtn.OnClickUIItem += HeadBtn_OnClickUIItem;
        Create_Btn.OnClickUIItem += Create_Btn_OnClickUIItem;
        NameInput.OnClickUIItem += NameInput_OnClickUIItem;
        NoticeInput.OnClickUIItem += NoticeInput_OnClickUIItem;

        // While IsCreate is true, UIChangeGuildIcon writes the chosen icon into CreateGuildData
        // instead of sending a change request. It is set only here.
        mySingleton<MyGuildManage>.Instance.IsCreate = true;
    }

    protected override void _OnActived()
    {
        base._OnActived();

        name = string.IsNullOrEmpty(mySingleton<MyGuildManage>.Instance.CreateGuildData.guildname) ?
          mySingleton<MyLanguageManager>.Instance.GetSysText("guild_create_empty_name") : mySingleton<MyGuildManage>.Instance.CreateGuildData.guildname;
        // If the name wraps at width 100, only its first line is shown, followed by "...". For
        // example, a name that wraps into two lines is shown as its first line plus "...". A
        // newline at index 0 fails the > 0 test, so in that case the unwrapped name is shown
        // instead.
        string final_name = MyGuildManage.BreakLine(name, NameText, 100);
        if (final_name.IndexOf(Environment.NewLine) > 0)
        {
            NameText.text = final_name.Substring(0, final_name.IndexOf(Environment.NewLine)) + "...";
        }
        else
        {
            NameText.text = name;
        }
        // The notice is wrapped at width 170 and all of its lines are shown. The wrapped form is
        // stored in NoticeText, and NoticeInput_OnClickUIItem depends on that.
        NoticeText.text = MyGuildManage.BreakLine(string.IsNullOrEmpty(mySingleton<MyGuildManage>.Instance.CreateGuildData.guildnotice) ?
          mySingleton<MyLanguageManager>.Instance.GetSysText("guild_create_empty_notice") : mySingleton<MyGuildManage>.Instance.CreateGuildData.guildnotice, NoticeText, 170);

        // The stored icon id is passed through defultIcon, and the result is appended to
        // "guild_icon_" to form the sprite name.
        HeadIcon.SetSprite("guild_icon_" + mySingleton<MyGuildManage>.Instance.defultIcon(mySingleton<MyGuildManage>.Instance.CreateGuildData.icon));

        Content.text = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("guild_create_desc"), mySingleton<MyGuildManage>.Instance.GuildConfig.create_gold.ToString());
    }

    // 选择帮会头像
    private void HeadBtn_OnClickUIItem(tk2dUIItem obj)
    {
        mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_ChangeGuildIcon, (int)LayerDepth.NormalUI);
    }
    // 编辑公告
    void NoticeInput_OnClickUIItem(tk2dUIItem obj)
    {
        // NoticeText holds wrapped text, so the placeholder is wrapped with the same width of 170
        // before the comparison. Without this, the placeholder would not match and would appear as
        // the starting text in the editor.
        mySingleton<MyGuildManage>.Instance.setInputText(GuildInputType.guild_create_notice,
          new InputTextData(NoticeText.text == MyGuildManage.BreakLine(mySingleton<MyLanguageManager>.Instance.GetSysText("guild_create_empty_notice"), NoticeText, 170) ? string.Empty : NoticeText.text,
            mySingleton<MyLanguageManager>.Instance.GetSysText("guild_messagebox_notice"),
            mySingleton<MyLanguageManager>.Instance.GetSysText("guild_messagebox_notice_1")));
    }
    // 编辑帮会名字
    void NameInput_OnClickUIItem(tk2dUIItem obj)
    {
        // The name field is not wrapped, so it is compared with the raw placeholder.
        mySingleton<MyGuildManage>.Instance.setInputText(GuildInputType.guild_create_name,
          new InputTextData(name == mySingleton<MyLanguageManager>.Instance.GetSysText("guild_create_empty_name") ? string.Empty : name,
            mySingleton<MyLanguageManager>.Instance.GetSysText("guild_messagebox_name"),
            mySingleton<MyLanguageManager>.Instance.GetSysText("guild_messagebox_search_1")));
    }

    // 创建帮会
    void Create_Btn_OnClickUIItem(tk2dUIItem obj)
    {

        // The name is checked before the notice. Either failure shows a text tint and returns
        // before the confirmation box opens.
        if (string.IsNullOrEmpty(mySingleton<MyGuildManage>.Instance.CreateGuildData.guildname))
        {
            mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(11004));
            return;
        }

        if (string.IsNullOrEmpty(mySingleton<MyGuildManage>.Instance.CreateGuildData.guildnotice))
        {
            // Shows the notice prompt text without its final character.
            mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetSysText("guild_messagebox_notice_1").Substring(0, mySingleton<MyLanguageManager>.Instance.GetSysText("guild_messagebox_notice_1").Length - 1));
            return;
        }

        mySingleton<MyUIManager>.Instance.ShowMessageBox(
          string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("guild_create_messagebox"),
            mySingleton<MyGuildManage>.Instance.GuildConfig.create_gold)
          ,
          UIMessageBoxType.OkCancel,
                (type) =>
                {
                    if (type == UIMessageBoxConfirmType.Ok)
                    {
                        // Name, icon and notice are read when OK is pressed, not when the box was
                        // opened.
                        mySingleton<MyNetManager>.Instance.guildController.createGuild(mySingleton<MyGuildManage>.Instance.CreateGuildData.guildname,
                          mySingleton<MyGuildManage>.Instance.CreateGuildData.icon,mySingleton<MyGuildManage>.Instance.CreateGuildData.guildnotice);
                    }
                });
    }
    // 创建/加入帮派返回
    public void setGuild(List<proto.t_guild_info> _list, int result)
    {
        // On success the panel opens the player's guild UI. On any other result code, the matching
        // server notice is shown.
        if (result == (int)proto.ResultTips.succeed)
        {
            mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_GuildMine, (int)LayerDepth.NormalUI);
        }
        else
        {
            mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(result));
        }
    }
}
