/*
 * Guild guard panel showing level, stars, exp progress and stats, with buttons to the two feeding
 * sub-panels. Activation requests the guard state. SetState applies it only when exactly one entry
 * comes back, and keeps it for the goods feeding panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGuildGuard : UIPanelBase
{
    public UIGuardStar Star;

    public UIGuardProp Prop;

    public tk2dUIProgressBar ProgBar;

    public TextMesh ProgText;

    public UIGuardFeedGoodsList UIFeedGoods;

    public UIGuardFeedGold UIFeedGold;

    /// <summary>
    /// 喂养按钮
    /// </summary>
    public tk2dUIItem FeedGoodsBtn;

    /// <summary>
    /// 喂养按钮
    /// </summary>
    public tk2dUIItem FeedGoldBtn;

    public tk2dUIItem CloseBtn;


    private proto.t_guild_guard_state _guardInfo;

    protected override void _Awake()
    {
        base._Awake();
        FeedGoldBtn.OnClick += FeedGoldBtn_OnClick;
        FeedGoodsBtn.OnClick += FeedGoodsBtn_OnClick;
        CloseBtn.OnClick += Close;
    }

    private void FeedGoodsBtn_OnClick()
    {
        // Show runs first to build the materials and model, then SetInfoData seeds the level and
        // exp that the preview starts from.
        UIFeedGoods.Show();
        UIFeedGoods.SetInfoData(_guardInfo);
    }

    private void FeedGoldBtn_OnClick()
    {
        UIFeedGold.Show();
    }

    protected override void _OnActived()
    {
        base._OnActived();
        MyNetManager.Instance.guildController.GetGuardState();
    }

    public void SetState(List<proto.t_guild_guard_state> list)
    {
        if(list.Count == 1)
        {
            _guardInfo = list[0];
            int level = list[0].level;
            int exp = list[0].exp;
            Prop.SetGuard(level);
            // One star per ten levels, e.g. level 27 gives 2.
            int star = Convert.ToInt32(Math.Floor(level / 10f));
            Star.ShowStar(star);
            ProgBar.Value = exp / (float)MyGuildManage.Instance.GuardList[level].exp;
            ProgText.text = string.Format("{0}/{1}", exp, MyGuildManage.Instance.GuardList[level].exp);
        }
        
    }

    public proto.t_guild_guard_state GetGuardInfo()
    {
        return _guardInfo;
    }

    
}
