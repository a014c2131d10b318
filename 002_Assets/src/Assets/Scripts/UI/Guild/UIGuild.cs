/*
 * Guild browsing panel for a player who is not in a guild: it lists and searches guilds, opens the
 * search popup and guild creation, and reports join results. On activation it closes at once for
 * guild members. Otherwise it restores the search text and requests the guild list, unless the
 * refesh flag says the search popup was just used. Server replies arrive through setGuildList,
 * setSearchList and setJoin, which wrap each entry for the grid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using proto;

public class UIGuild : UIPanelBase
{
    /// <summary>
    /// 公会列表
    /// </summary>
    public GridLayout GuildList;

    /// <summary>
    /// 公会UI
    /// </summary>
    public GameObject GuildContent;

    /// <summary>
    /// 公告文字
    /// </summary>
    public TextMesh BulletinText;

    /// <summary>
    /// 搜索按钮
    /// </summary>
    public tk2dUIItem SearchBtn;

    public TextMesh SearchInput;

    /// <summary>
    /// 搜索输入框
    /// </summary>
    public tk2dUIItem SearchTextBtn;

    /// <summary>
    /// 创建工会按钮
    /// </summary>
    public tk2dUIItem CreateBtn;

	/// <summary>
	/// 保存 工会名搜索的字段
	/// </summary>
	private string search;

	private List<IGridDataHolder> _guildlist = new List<IGridDataHolder>();

    /// <summary>
    /// Cleared when the search popup opens so the next activation keeps the current list; each
    /// activation sets it back to true.
    /// </summary>
    private bool refesh = true;

    protected override void _Awake()
    {
        SearchBtn.OnClickUIItem += SearchBtn_OnClickUIItem;
		CreateBtn.OnClickUIItem += CreateBtn_OnClickUIItem;
        SearchTextBtn.OnClickUIItem += SearchTextBtn_OnClickUIItem;
    }

    private void SearchTextBtn_OnClickUIItem(tk2dUIItem obj)
    {
        refesh = false;
        // While search still equals the placeholder text, the popup opens with an empty input.
        MyGuildManage.Instance.setInputText(GuildInputType.guild_search, new InputTextData(search == MyLanguageManager.Instance.GetSysText("guild_search_text") ? string.Empty : search,MyLanguageManager.Instance.GetSysText("guild_messagebox_name"),MyLanguageManager.Instance.GetSysText("guild_messagebox_search_1")));
    }

    private void CreateBtn_OnClickUIItem(tk2dUIItem obj)
    {
        MyUIManager.Instance.UI_Control.ShowUI(UIConfig.ui_GuildCreate);
    }

    protected override void _OnActived()
    {
        base._OnActived();
        if (MyGuildManage.Instance.IsGuild)
        {
            Close();
            return;
        }
        GuildList.ScrollableArea.Value = 0;
        // A search text stored by the popup is used first; otherwise the input's current text is
        // kept.
        search = string.IsNullOrEmpty(MyGuildManage.Instance.SearchText) ? SearchInput.text : MyGuildManage.Instance.SearchText;
		// The text is wrapped at width 60, and if a line break appears after the first character,
		// only the first line plus "..." is shown.
		string tmp = MyGuildManage.BreakLine(search,SearchInput,60);
		if(tmp.IndexOf(Environment.NewLine) > 0)
		{
			SearchInput.text = tmp.Substring(0,tmp.IndexOf(Environment.NewLine)) + "...";
		}
		else
		{
			SearchInput.text = search;
		}
        BulletinText.text = MyGuildManage.BreakLine(MyLanguageManager.Instance.GetSysText("guild_ce_bulletin"), BulletinText,130);
        if (refesh)
            MyNetManager.Instance.guildController.getGuildList();
        refesh = true;
    }

	public override void Dispose()
	{
		base.Dispose();
		GuildList.Clear();
        _guildlist.Clear();
        GuildContent.SetActive(false);
	}

	private void SearchBtn_OnClickUIItem(tk2dUIItem obj)
	{
        GuildList.Clear();
        GuildList.Refresh();
        refesh = true;
        // The grid is emptied before results for the current search text are requested.
        MyNetManager.Instance.guildController.searchGuild(search);
	}

    public void setGuildList(List<t_guild_list_one> _list)
    {
        // Content is shown again here after Dispose hid it.
        GuildContent.SetActive(true);
        _guildlist.Clear();
		foreach (t_guild_list_one data in _list)
        {
            _guildlist.Add(new GuildListOneData
            {
                guild_List_One_data = data
            });
        }
        GuildList.SetData(_guildlist);
    }

    public void setJoin(List<t_guild_info> _list, int result)
    {
        // Result 3 passes the returned list and 1 to UpdateGuild and opens the own-guild panel;
        // any other code shows its server notice.
        if (result == (int)proto.ResultTips.succeed)
        {
            MyUIManager.Instance.UI_TextTint.Show(MyLanguageManager.Instance.GetSysText("guild_join_result"));
        }
        else if (result == 3)
        {
            MyGuildManage.Instance.UpdateGuild(_list, 1);
            MyUIManager.Instance.UI_Control.ShowUI(UIConfig.ui_GuildMine);
        }
        else
        {
            MyUIManager.Instance.UI_TextTint.Show(MyLanguageManager.Instance.GetServerNotice(result));
        }
    }

    public void setSearchList(List<t_guild_list_one> _list, string searchStr)
    {
        GuildContent.SetActive(true);
        _guildlist.Clear();
        foreach (t_guild_list_one data in _list)
        {
            _guildlist.Add(new GuildListOneData
            {
                guild_List_One_data = data
            });
        }
        GuildList.SetData(_guildlist);
    }
}

/// <summary>
/// Grid holder carrying one server guild entry, read by UIGuildItem.
/// </summary>
public class GuildListOneData : IGridDataHolder
{
    public proto.t_guild_list_one guild_List_One_data;
}
