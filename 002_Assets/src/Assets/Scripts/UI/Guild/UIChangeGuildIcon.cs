/*
 * A popup grid of the guild icons listed in the guild config. Clicking one either stores its id in
 * the pending creation data or sends an icon change request, and then the popup closes. The item
 * list is built once on the first activation and reused until Dispose clears it.
 */
using System.Collections.Generic;
using Misc.Core.Generics.Instance;
using UnityEngine;

public class UIChangeGuildIcon : UIPopBase
{
    public GridLayout GuildIcon;
    public GameObject GuildTitle;


    private readonly List<IGridDataHolder> _list_basic = new List<IGridDataHolder>();

    protected override void _Awake()
    {
        GuildIcon.OnItemClick += OnAvatarItemClick;
    }

    private void OnAvatarItemClick(UIGridItem obj)
    {
        var item = obj as UIGuildIconItem;

        // UICreateGuild sets IsCreate in its _Awake. In that mode the choice stays local until the
        // guild is created; otherwise the server is asked to change the icon right away.
        if (mySingleton<MyGuildManage>.Instance.IsCreate)
        {
            mySingleton<MyGuildManage>.Instance.CreateGuildData.icon = item.Data.avatar_id;
        }
        else
        {
            mySingleton<MyNetManager>.Instance.guildController.changeIcon(item.Data.avatar_id);
        }

        Close();
    }

    protected override void _OnActived()
    {
        // 请求Icon数据
        if (_list_basic.Count == 0)
        {
            int[] array = mySingleton<MyGuildManage>.Instance.GuildConfig.icons;
            foreach (var vInt in array)
            {
                _list_basic.Add(new UIGuildIconItemData()
                {
                    avatar_id = vInt
                });
            }
        }

        GuildIcon.SetData(_list_basic, null);
    }

    public override void Dispose()
    {
        base.Dispose();

        _list_basic.Clear();
        GuildIcon.Clear();
    }
}
