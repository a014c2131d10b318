/*
 * Shows the player's guild and its members, and sends the guild actions. Each time the panel is
 * shown it asks the guild controller for the member list. setMemberList stores a successful list
 * in _members, and ShowMembers turns it into grid rows; kick, master-change and message results
 * then edit _members and redraw from it. UpdateInfo draws the header and the master-only buttons
 * from MyGuildManage.MyGuildInfo, both on activation and when the track detector reports the
 * guild. Leaving and disbanding first pass through an OK/Cancel box, and a successful leave, a
 * kick or a disbanding closes the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using proto;

/// <summary>
/// 我的公会: the guild's icon, name, members and notice, the member list (for the master a member's tip kicks or
/// hands over the leadership), my message; for the master the notice, icon and management, else leaving; sign-in.
/// </summary>
public class UIMyGuild : UIPanelBase
{
    public tk2dClippedSprite HeadIcon;
    public TextMesh GuildName;
    public TextMesh GuildCount;
    public TextMesh GuildNotice;
    /// <summary>
    /// Rows come from _memberList, so a clicked item's Index points into it and into _members at
    /// the same position.
    /// </summary>
    public GridLayout MemberList;
    /// <summary>
    /// Opened only by the master, on another member's row, with that member's ManageItemData.
    /// </summary>
    public TipGuildManage Tip;

    public tk2dUIItem MsgBtn;
    public tk2dUIItem NoticeBtn;
    public tk2dUIItem IconBtn;
    public tk2dUIItem ManageBtn;
    /// <summary>
    /// This marker and SignPoint follow MyGuildManage.IsPoint and IsSignPoint, and are refreshed
    /// only in UpdateInfo.
    /// </summary>
    public GameObject ManagePoint;
    public tk2dUIItem SignBtn;
    public tk2dUIItem GuardBtn;
    public GameObject SignPoint;
    public tk2dUIItem LeaveBtn;
    public tk2dUIItem DisbandBtn;
    public tk2dUIItem CloseBtn;

    /// <summary>
    /// Holds the very list object given to setMemberList; kicks and message changes edit it in
    /// place, and every redraw starts from it.
    /// </summary>
    private List<t_guild_member_one> _members = new List<t_guild_member_one>();
    /// <summary>
    /// Rebuilt by ShowMembers in the order of _members, with one ManageItemData per member.
    /// </summary>
    private readonly List<IGridDataHolder> _memberList = new List<IGridDataHolder>();

    protected override void _Awake()
    {
        MsgBtn.OnClick += MsgBtn_OnClick;
        NoticeBtn.OnClick += NoticeBtn_OnClick;
        IconBtn.OnClick += IconBtn_OnClick;
        ManageBtn.OnClick += ManageBtn_OnClick;
        SignBtn.OnClick += SignBtn_OnClick;
        GuardBtn.OnClick += GuardBtn_OnClick;
        LeaveBtn.OnClick += LeaveBtn_OnClick;
        DisbandBtn.OnClick += DisbandBtn_OnClick;
        CloseBtn.OnClick += Close;
        MemberList.OnItemClick += MemberList_OnItemClick;
        // the icon chooser changes my guild's icon from here on
        mySingleton<MyGuildManage>.Instance.IsCreate = false;
    }

    protected override void _OnEnable()
    {
        base._OnEnable();
        // Subscribed only while enabled, so a guild track event redraws a live panel only.
        mySingleton<MyTrackPointManager>.Instance.OnTrackDetect += OnTrackDetect;
    }

    protected override void _OnDisable()
    {
        base._OnDisable();
        mySingleton<MyTrackPointManager>.Instance.OnTrackDetect -= OnTrackDetect;
    }

    void OnTrackDetect(TrackPointType type)
    {
        // Only the header and buttons are redrawn; the member rows are left as they are.
        if (type == TrackPointType.Guild)
            UpdateInfo();
    }

    protected override void _SetShow()
    {
        base._SetShow();
        // Asked for on each show; until a list reaches setMemberList, the grid keeps its earlier
        // rows.
        mySingleton<MyNetManager>.Instance.guildController.getMemberList();
    }

    protected override void _OnActived()
    {
        base._OnActived();
        UpdateInfo();
    }

    bool IsMaster
    {
        // Evaluated on each read, so after a master change in MyGuildInfo the buttons and tips
        // follow it on the next UpdateInfo.
        get { return mySingleton<MyGuildManage>.Instance.MyGuildInfo.master_id == mySingleton<PlayerInfo>.Instance.id; }
    }

    public void UpdateInfo()
    {
        MyGuildManage guild = mySingleton<MyGuildManage>.Instance;
        MyLanguageManager lang = mySingleton<MyLanguageManager>.Instance;
        t_guild_info info = guild.MyGuildInfo;
        // The sprite name is the icon number after the prefix, e.g. icon 3 gives "guild_icon_3".
        HeadIcon.SetSprite("guild_icon_" + info.icon);
        GuildName.text = string.Format(lang.GetSysText("guild_item_name"), info.guild_name);
        GuildCount.text = string.Format(lang.GetSysText("guild_info_count"), info.member_num, info.member_max);
        GuildNotice.text = MyGuildManage.BreakLine(string.Format(lang.GetSysText("guild_item_notice"), info.notice), GuildNotice, 180);
        // The master gets the notice, icon, manage and disband buttons; everyone else gets only
        // leave.
        NoticeBtn.gameObject.SetActive(IsMaster);
        IconBtn.gameObject.SetActive(IsMaster);
        ManageBtn.gameObject.SetActive(IsMaster);
        DisbandBtn.gameObject.SetActive(IsMaster);
        LeaveBtn.gameObject.SetActive(!IsMaster);
        ManagePoint.SetActive(guild.IsPoint);
        SignPoint.SetActive(guild.IsSignPoint);
    }

    public void setMemberList(List<t_guild_member_one> list, int result)
    {
        // On failure the server notice is shown and the old rows stay.
        if (result != (int)proto.ResultTips.succeed)
        {
            ShowNotice(result);
            return;
        }
        _members = list;
        ShowMembers();
    }

    void ShowMembers()
    {
        _memberList.Clear();
        foreach (t_guild_member_one member in _members)
        {
            _memberList.Add(new ManageItemData { nick = member.nick, play_id = member.player_id, _data = member });
        }
        MemberList.SetData(_memberList);
    }

    void MemberList_OnItemClick(UIGridItem item)
    {
        ManageItemData data = _memberList[item.Index] as ManageItemData;
        // A master clicking their own row, or any click by a non-master, does nothing.
        if (IsMaster && data.play_id != mySingleton<PlayerInfo>.Instance.id)
        {
            Tip.SetData(data);
            Tip.Show();
        }
    }

    public void setKickPlayer(int playerId, int result)
    {
        if (result != (int)proto.ResultTips.succeed)
        {
            ShowNotice(result);
            return;
        }
        _members.RemoveAll(m => m.player_id == playerId);
        // The count is lowered locally so the header matches without a refetch, e.g. 20 of 30
        // becomes 19 of 30.
        mySingleton<MyGuildManage>.Instance.MyGuildInfo.member_num--;
        UpdateInfo();
        ShowMembers();
    }

    // the failure was told by MyGuildManage.UpdateGuild
    public void setChangeMaster(int result)
    {
        // Only the rows are redrawn; the buttons change on the next UpdateInfo.
        if (result == (int)proto.ResultTips.succeed)
            ShowMembers();
    }

    public void setChangeMsg(t_guild_member_one member, int result)
    {
        if (result != (int)proto.ResultTips.succeed)
        {
            ShowNotice(result);
            return;
        }
        // The member is replaced at its own position, so the order holds; an unknown id changes
        // nothing, but the rows are still redrawn.
        int index = _members.FindIndex(m => m.player_id == member.player_id);
        if (index >= 0)
            _members[index] = member;
        ShowMembers();
    }

    public void setLeaveGuild(int result)
    {
        // MyGuildManage is told the result first, a failure included; the panel closes only on
        // success.
        mySingleton<MyGuildManage>.Instance.setLeaveGuild(null, result);
        if (result == (int)proto.ResultTips.succeed)
            Close();
    }

    public void setBeKick()
    {
        // The manager is updated before the panel closes; setBeDisband does the same.
        mySingleton<MyGuildManage>.Instance.setBeKick();
        Close();
    }

    public void setBeDisband()
    {
        mySingleton<MyGuildManage>.Instance.setBeDisband();
        Close();
    }

    void ShowNotice(int result)
    {
        mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(result));
    }

    void MsgBtn_OnClick()
    {
        t_guild_member_one me = _members.Find(m => m.player_id == mySingleton<PlayerInfo>.Instance.id);
        mySingleton<MyGuildManage>.Instance.setInputText(GuildInputType.member_msg,
            new InputTextData((me != null ? me.msg : null) ?? string.Empty, mySingleton<MyLanguageManager>.Instance.GetSysText("guild_messagebox_msg"), string.Empty));
    }

    void NoticeBtn_OnClick()
    {
        mySingleton<MyGuildManage>.Instance.setInputText(GuildInputType.guild_notice,
            new InputTextData(mySingleton<MyGuildManage>.Instance.MyGuildInfo.notice ?? string.Empty,
                mySingleton<MyLanguageManager>.Instance.GetSysText("guild_messagebox_notice"),
                mySingleton<MyLanguageManager>.Instance.GetSysText("guild_messagebox_notice_1")));
    }

    void IconBtn_OnClick()
    {
        mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_ChangeGuildIcon);
    }

    void ManageBtn_OnClick()
    {
        mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_GuildManage);
    }

    void SignBtn_OnClick()
    {
        mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_GuildSign);
    }

    void GuardBtn_OnClick()
    {
        mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_GuildGuard);
    }

    void LeaveBtn_OnClick()
    {
        Confirm("guild_messagebox_leave", mySingleton<MyNetManager>.Instance.guildController.leaveGuild);
    }

    void DisbandBtn_OnClick()
    {
        Confirm("guild_messagebox_disband", mySingleton<MyNetManager>.Instance.guildController.disbandGuild);
    }

    void Confirm(string key, System.Action send)
    {
        // The key is looked up as system text; send runs only for the Ok answer, and Cancel sends
        // nothing.
        mySingleton<MyUIManager>.Instance.ShowMessageBox(mySingleton<MyLanguageManager>.Instance.GetSysText(key), UIMessageBoxType.OkCancel,
            (type) =>
            {
                if (type == UIMessageBoxConfirmType.Ok)
                    send();
            });
    }
}

// 成员: a row of the member list, and the member of the management tip
public class ManageItemData : ITipData, IGridDataHolder
{
    public string nick;
    /// <summary>
    /// Compared with PlayerInfo.id so the master can't open a tip on their own row.
    /// </summary>
    public int play_id;
    public t_guild_member_one _data;
}
