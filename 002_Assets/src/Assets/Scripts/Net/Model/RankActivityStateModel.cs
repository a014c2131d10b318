/*
 * Handles rank-activity replies, and both models do their work in setData because their Update
 * only returns false. The state reply updates the open rank-activity window and the activity's
 * slot in the shared ActivityPoint marker array, indexed by activity_id minus one. It then queues
 * an Activity track point. The award reply shows a panel built from
 * MyActivityManage._RankActivityItemData, requests the backpack list again and lets an open window
 * run ChangeBtn.
 */
using UnityEngine;
using System.IO;
using ProtoBuf;
using ProtoBuf.Meta;

namespace model
{
    public class RankActivityStateModel : Model
    {
        private proto.m_rank_activity_state_toc message;

        public override bool Update()
        {
            return false;
        }

        public override void setData(MemoryStream stream)
        {
            message = new proto.m_rank_activity_state_toc();
            message = (proto.m_rank_activity_state_toc)mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(Protocol.MSGID.m_rank_activity_state_toc, message, 2);

            if (message.result == (int)proto.ResultTips.succeed)
            {
                // The window gets the state only if it is open; the marker below is updated either
                // way.
                if (mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_RankActivity) != null)
                {
                    UIRankActivity parent = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_RankActivity) as UIRankActivity;
                    parent.SetRankState(message);
                }
                // The marker is set only when the first award id is positive; an empty list or a
                // first id of 0 clears it. For activity_id 2, index 1 is written.
                if (message.award_ids.Count > 0)
                {
                    if (message.award_ids[0]>0)
                    {
                        mySingleton<MyActivityManage>.Instance.ActivityPoint[message.activity_id - 1] = true;
                    }
                    else
                    {
                        mySingleton<MyActivityManage>.Instance.ActivityPoint[message.activity_id - 1] = false;
                    }
                }
                else
                {
                    mySingleton<MyActivityManage>.Instance.ActivityPoint[message.activity_id - 1] = false;
                }
               
            }
            else
            {
                // Failure clears markers 0 to 2 and closes the window's tabs; marker 3, which
                // GrowthFundStateModel sets, is left alone.
                for (int i = 0; i < 3; i++)
                {
                    mySingleton<MyActivityManage>.Instance.ActivityPoint[i] = false;
                }
                if (mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_RankActivity) != null)
                {
                    UIRankActivity parent = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_RankActivity) as UIRankActivity;
                    parent.CloseTabs();
                }
            }
            // Queued on success and failure alike.
            mySingleton<MyTrackPointManager>.Instance.EnqueueType(TrackPointType.Activity);
        }
    }


    public class RankActivityGetAwardModel : Model
    {
        private proto.m_rank_activity_get_rank_award_toc message;

        public override bool Update()
        {
            return false;
        }

        public override void setData(MemoryStream stream)
        {
            message = new proto.m_rank_activity_get_rank_award_toc();
            message = (proto.m_rank_activity_get_rank_award_toc)mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(Protocol.MSGID.m_rank_activity_get_rank_award_toc, message, 2);

            if (message.result == (int)proto.ResultTips.succeed)
            {
                // Player data is applied only when exactly one change is sent.
                if (message.player_change.Count == 1)
                {
                    GetPlayerInfoModel gp = new GetPlayerInfoModel();
                    gp.setData(message.player_change[0]);
                    mySingleton<MyModelManager>.Instance.AddModel(gp, false);
                }
                GiftConfig gc = new GiftConfig();
                // The goods come from _RankActivityItemData on MyActivityManage, not from the
                // reply, so the panel lists whatever that field holds when the reply is read.
                gc.goods_id = mySingleton<MyActivityManage>.Instance._RankActivityItemData.goods_tid;
                gc.goods_num = mySingleton<MyActivityManage>.Instance._RankActivityItemData.goods_num;
                // No panel and no backpack refresh happen when that data has no goods ids.
                if (gc.goods_id != null)
                {
                    UIAwardPanel uiap = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_AwardPanel, (int)LayerDepth.NormalUI) as UIAwardPanel;
                    uiap.SetTitle(mySingleton<MyLanguageManager>.Instance.GetSysText("lucky_award_panel_title"));
                    uiap.SetAwards(new AwardData()
                    {
                        goods_tid = (int[])gc.goods_id.Clone(),
                        goods_num = (int[])gc.goods_num.Clone(),
                        arena_coin = gc.arena_score,
                        tower_coin = gc.tower_score,
                        coin = gc.coin
                   });
                    mySingleton<MyNetManager>.Instance.goodsController.GetGoodsList(GoodsLocation.Backpack);
                }

                // ChangeBtn runs only if the rank-activity window is open.
                UIRankActivity parent = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_RankActivity) as UIRankActivity;
                if (parent != null)
                    parent.ChangeBtn();
            }
            else
            {
                mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));
            }
        }
    }
}
