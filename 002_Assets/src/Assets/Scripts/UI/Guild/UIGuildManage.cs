/*
 * Master's guild management panel: pending applications, the event log, auto-accept and the join
 * level limit. On activation it draws the cached guild info, then requests the application and
 * event lists. Replies arrive through the set methods. Each set method first checks the result
 * code; on failure it shows the server notice. Changes to auto-accept and the level limit go to
 * the guild manager. The toggle and level text are then redrawn from its stored guild info.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using proto;

/// <summary>
/// 公会管理 (the master's): the applications (agree / refuse), the guild's events, auto-accept and the level limit.
/// </summary>
public class UIGuildManage : UIPanelBase
{
    public GridLayout ApplyList;
    public TextMesh EventText;
    public tk2dUIToggleButton AutoDeal;
    public TextMesh LevelLimitText;
    public tk2dUIItem LevelLimitBtn;
    public tk2dUIItem CloseBtn;

    /// <summary>
    /// One list reused across refreshes, cleared before each fill.
    /// </summary>
    private readonly List<IGridDataHolder> _applyList = new List<IGridDataHolder>();

    protected override void _Awake()
    {
        AutoDeal.OnToggle += AutoDeal_OnToggle;
        LevelLimitBtn.OnClick += LevelLimitBtn_OnClick;
        CloseBtn.OnClick += Close;
    }

    protected override void _OnActived()
    {
        base._OnActived();
        // Draws the cached settings first; the two requests below fill the lists when they answer.
        UpdateInfo();
        mySingleton<MyNetManager>.Instance.guildController.getApplyList();
        mySingleton<MyNetManager>.Instance.guildController.getEventList();
    }

    void UpdateInfo()
    {
        t_guild_info info = mySingleton<MyGuildManage>.Instance.MyGuildInfo;
        // Setting IsOn may raise OnToggle, which sends a change only when the toggle differs from
        // the stored guild value.
        AutoDeal.IsOn = info.auto_deal == 1;
        LevelLimitText.text = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("guild_level_limit"), info.level_limit);
    }

    void AutoDeal_OnToggle(tk2dUIToggleButton toggle)
    {
        // set back by UpdateInfo it equals the guild's again
        if (toggle.IsOn != (mySingleton<MyGuildManage>.Instance.MyGuildInfo.auto_deal == 1))
            mySingleton<MyNetManager>.Instance.guildController.changeAutoDeal(toggle.IsOn ? 1 : 0);
    }

    void LevelLimitBtn_OnClick()
    {
        // Opens the shared text input for the level limit, prefilled with the current limit, with
        // an empty message.
        mySingleton<MyGuildManage>.Instance.setInputText(GuildInputType.guild_level,
            new InputTextData(mySingleton<MyGuildManage>.Instance.MyGuildInfo.level_limit.ToString(),
                mySingleton<MyLanguageManager>.Instance.GetSysText("guild_messagebox_level"), string.Empty));
    }

    /// <summary>
    /// Returns whether result is the success code; on any other code it shows that code's server
    /// notice.
    /// </summary>
    bool Succeed(int result)
    {
        if (result != (int)proto.ResultTips.succeed)
            mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(result));
        return result == (int)proto.ResultTips.succeed;
    }

    public void setApplyList(List<t_guild_apply_list_one> list, int result)
    {
        if (!Succeed(result))
            return;
        // A successful list read clears the guild manager's IsPoint flag.
        mySingleton<MyGuildManage>.Instance.IsPoint = false;
        _applyList.Clear();
        foreach (t_guild_apply_list_one apply in list)
        {
            _applyList.Add(new GuildApplyData { _data = apply });
        }
        ApplyList.SetData(_applyList);
    }

    public void setDealApply(int result)
    {
        // After a successful agree or refuse, the list is requested again to show the remaining
        // applications.
        if (Succeed(result))
            mySingleton<MyNetManager>.Instance.guildController.getApplyList();
    }

    public void setEventList(List<t_guild_event_one> list, int result)
    {
        if (!Succeed(result))
            return;
        StringBuilder sb = new StringBuilder();
        foreach (t_guild_event_one e in list)
        {
            // Event time is Unix seconds shown in local time as month-day hour:minute, then two
            // spaces and the content.
            sb.Append(DateTimeOffset.FromUnixTimeSeconds(e.time).LocalDateTime.ToString("MM-dd HH:mm  ")).Append(e.content).Append('\n');
        }
        // Drops the trailing newline; an empty list gives empty text.
        EventText.text = sb.ToString().TrimEnd('\n');
    }

    /// <summary>
    /// Both setting replies go through ChangeInfo, so the panel redraws the same way for either.
    /// </summary>
    public void setChangeAutoDeal(List<t_guild_info> list, int result)
    {
        ChangeInfo(list, result);
    }

    public void setChangeLevelLimit(List<t_guild_info> list, int result)
    {
        ChangeInfo(list, result);
    }

    // MyGuildManage.UpdateGuild tells a failure; the screen shows the guild as it is
    void ChangeInfo(List<t_guild_info> list, int result)
    {
        mySingleton<MyGuildManage>.Instance.UpdateGuild(list, result);
        UpdateInfo();
    }
}

// 申请: a row of the application list
public class GuildApplyData : IGridDataHolder
{
    /// <summary>
    /// The server application row carried in the grid.
    /// </summary>
    public t_guild_apply_list_one _data;
}
