/*
 * Keeps the growth-fund tab of the rank-activity window and its ActivityPoint[3] marker in step
 * with server replies. GrowthFundStateModel.Update redraws the fund panel and decides whether tab
 * 4 is shown. The marker stays on while claimable awards outnumber claimed ones.
 * GrowthFundGetAwardModel sets the shared GrowthFundGeting flag and requests the state again, so
 * the next state reply refreshes the panel and tab even when that panel is not the shown one; the
 * reply then clears the flag. GrowthFundBuyModel refreshes a shown panel from the single state it
 * carries.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using ProtoBuf.Meta;

namespace model
{
    public class GrowthFundStateModel : Model
    {
        private proto.m_growth_fund_state_toc message;

        public override bool Update()
        {
            // With the window open, both the panel and the tab are handled; without it, only the
            // marker and a track point can change.
            if(mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_RankActivity) != null)
            {
                UIRankActivity parent = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_RankActivity) as UIRankActivity;
                // A plain refresh of the visible panel; in this case tab visibility and the marker
                // are left as they are.
                if (parent.GrowthFund.IsShow && !mySingleton<MyActivityManage>.Instance.GrowthFundGeting)
                {
                    parent.GrowthFund.SetData(message.state);
                }else{
                    // GrowthFundGetAwardModel sets this flag after a claim, so the panel is
                    // redrawn here even if it is not the shown tab.
                    if (mySingleton<MyActivityManage>.Instance.GrowthFundGeting)
                    {
                        parent.GrowthFund.SetData(message.state);
                    }
                    //隐藏该TAB
                    if (message.state.state == (int)proto.p_growth_fund_status.buy)
                    {
                        // Counts award configs whose level lies between buy_level and the player's
                        // level inclusive. For example, with buy_level 10, player level 25 and
                        // awards at 10, 20 and 30, the count is 2; with one entry in got_list, 2 >
                        // 1, so the tab, marker and point are all turned on.
                        int count = 0;
                        foreach (KeyValuePair<int, GrowthFundAwardConfig> kv in mySingleton<MyActivityManage>.Instance.GrowthAwardList)
                        {
			               if(kv.Value.level <= mySingleton<PlayerInfo>.Instance.level && kv.Value.level >= message.state.buy_level){
                                count++;
                           }
                        }
                        if (count > message.state.got_list.Count)
                        {
                            parent.TabBtn.ToggleBtns[4].gameObject.SetActive(true);
                            mySingleton<MyActivityManage>.Instance.ActivityPoint[3] = true;
                            parent.Point[3].gameObject.SetActive(true);
                        }
                        else
                        {
                            // All claimable awards are claimed. At or past max_level the tab and
                            // point are hidden; below it the marker is cleared and the point
                            // hidden, while the tab keeps its current visibility.
                            if (mySingleton<PlayerInfo>.Instance.level >= mySingleton<MyActivityManage>.Instance.GrowthConfig.max_level)
                            {
                                parent.TabBtn.ToggleBtns[4].gameObject.SetActive(false);
                                parent.Point[3].gameObject.SetActive(false);
                            }
                            else
                            {
                                mySingleton<MyActivityManage>.Instance.ActivityPoint[3] = false;
                                parent.Point[3].gameObject.SetActive(false);
                            }
                        }
                    }
                    else
                    {
                        // Fund not bought: the tab is offered only while the player is below
                        // max_level, and at max_level its point is hidden too.
                        if (mySingleton<PlayerInfo>.Instance.level >= mySingleton<MyActivityManage>.Instance.GrowthConfig.max_level)
                        {
                            parent.TabBtn.ToggleBtns[4].gameObject.SetActive(false);
                            parent.Point[3].gameObject.SetActive(false);
                        }
                        else
                        {
                            parent.TabBtn.ToggleBtns[4].gameObject.SetActive(true);
                        }
                        
                    }
                    // The flag is cleared only in this branch. A claim reply handled while the
                    // window is closed leaves it set, and it waits for a later state reply that
                    // finds the window open.
                    mySingleton<MyActivityManage>.Instance.GrowthFundGeting = false;
                }
            }else{
                // Without the window, only a bought fund updates the marker, using the same
                // level-range count as above; an unbought fund changes nothing.
                if (message.state.state == (int)proto.p_growth_fund_status.buy)
                {
                    int count = 0;
                    foreach (KeyValuePair<int, GrowthFundAwardConfig> kv in mySingleton<MyActivityManage>.Instance.GrowthAwardList)
                    {
                        if (kv.Value.level <= mySingleton<PlayerInfo>.Instance.level && kv.Value.level >= message.state.buy_level)
                        {
                            count++;
                        }
                    }
                    if (count > message.state.got_list.Count)
                    {
                        mySingleton<MyActivityManage>.Instance.ActivityPoint[3] = true;
                    }
                    else
                    {
                        mySingleton<MyActivityManage>.Instance.ActivityPoint[3] = false;
                    }
                    // UpLevel is consumed here: one Activity track point is queued and the flag is
                    // cleared, and only when the fund is bought.
                    if(mySingleton<MyActivityManage>.Instance.UpLevel){
                        mySingleton<MyTrackPointManager>.Instance.EnqueueType(TrackPointType.Activity);
			            mySingleton<MyActivityManage>.Instance.UpLevel = false;
                    }
                   
                }
            }
            
            return false;
        }

        public override void setData(MemoryStream stream)
        {
            message = new proto.m_growth_fund_state_toc();
            message = (proto.m_growth_fund_state_toc)mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(Protocol.MSGID.m_growth_fund_state_toc, message, 2);
        }
    }


    public class GrowthFundGetAwardModel : Model
    {
        private proto.m_growth_fund_get_award_toc message;

        public override bool Update()
        {
            if (message.result == (int)proto.ResultTips.succeed)
            {
                // Player data is applied only when exactly one change is sent.
                if (message.player_change.Count == 1)
                {
                    GetPlayerInfoModel gp = new GetPlayerInfoModel();
                    gp.setData(message.player_change[0]);
                    mySingleton<MyModelManager>.Instance.AddModel(gp, false);
                }

                // Raising GrowthFundGeting before sending the state request makes
                // GrowthFundStateModel.Update take its refresh path when the reply comes back.
                mySingleton<MyActivityManage>.Instance.GrowthFundGeting = true;
                mySingleton<MyNetManager>.Instance.activitycontroller.GetGrowthFundState();

            }
            else
            {
                mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));
            }
            return false;
        }

        public override void setData(MemoryStream stream)
        {
            message = new proto.m_growth_fund_get_award_toc();
            message = (proto.m_growth_fund_get_award_toc)mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(Protocol.MSGID.m_growth_fund_get_award_toc, message, 2);
        }
    }

    public class GrowthFundBuyModel : Model
    {
        private proto.m_growth_fund_buy_toc message;

        public override bool Update()
        {
            if (message.result == (int)proto.ResultTips.succeed)
            {
                if (message.player_change.Count == 1)
                {
                    GetPlayerInfoModel gp = new GetPlayerInfoModel();
                    gp.setData(message.player_change[0]);
                    mySingleton<MyModelManager>.Instance.AddModel(gp, false);
                }
                UIRankActivity parent = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_RankActivity) as UIRankActivity;
                // Only a shown fund panel is refreshed, and only when the reply carries exactly
                // one state.
                if (parent != null && parent.GrowthFund.IsShow)
                {
                    if (message.state.Count == 1)
                    {
                        parent.GrowthFund.SetData(message.state[0]);
                    }
                }
                
            }
            else
            {
                mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));
            }
            return false;
        }

        public override void setData(MemoryStream stream)
        {
            message = new proto.m_growth_fund_buy_toc();
            message = (proto.m_growth_fund_buy_toc)mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(Protocol.MSGID.m_growth_fund_buy_toc, message, 2);
        }
    }
}
