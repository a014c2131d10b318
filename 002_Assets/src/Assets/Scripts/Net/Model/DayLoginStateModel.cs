/*
 * Handles the server's daily-login replies, and each model deserializes and logs its protobuf
 * message in setData. The state reply is applied in Update. If the daily-login window is open, the
 * window gets the whole message. If not, the activity manager's open and marker flags are derived
 * from the message and track points are queued. The gift reply does all its work in setData, since
 * its Update only returns false: on success it tells an open window to run GetGoods and queues a
 * player-info update.
 */
using UnityEngine;
using System.IO;
using ProtoBuf;
using ProtoBuf.Meta;

namespace model
{
    public class DayLoginStateModel : Model
    {
        private proto.m_day_login_state_toc message;

        public override bool Update()
        {
            // When the window is open it receives the raw message, and the OpenDayLogin and
            // PointDayLogin flags below are left unchanged.
            if (mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_DayLogin) != null)
            {
                UIDayLogin parent = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_DayLogin) as UIDayLogin;
                parent.SetState(message);
            }
            else
            {
                // Days outside 1 to 7 mean the activity is closed; for example day 8 sets
                // OpenDayLogin false and queues no DayLoginPoint track point.
                if (message.day > 7 || message.day < 1)
                {
                    mySingleton<MyActivityManage>.Instance.OpenDayLogin = false;
                }
                else
                {
                    mySingleton<MyActivityManage>.Instance.OpenDayLogin = true;
                    // Counts gifts whose state is 1; a single such gift is enough to turn
                    // PointDayLogin on, and none turns it off.
                    int count = 0;
                    foreach (proto.t_day_login_gift_state state in message.gift_state)
                    {
                        if (state.state == 1)
                            count++;
                    }
                    if (count > 0)
                    {
                        mySingleton<MyActivityManage>.Instance.PointDayLogin = true;

                    }
                    else
                    {
                        mySingleton<MyActivityManage>.Instance.PointDayLogin = false;
                    }
                    mySingleton<MyTrackPointManager>.Instance.EnqueueType(TrackPointType.DayLoginPoint);
                }
                // Queued whenever the window is closed, whether or not the day was in range.
                mySingleton<MyTrackPointManager>.Instance.EnqueueType(TrackPointType.DayLogin);
            }
            
            return false;
        }

        public override void setData(MemoryStream stream)
        {
            message = new proto.m_day_login_state_toc();
            message = (proto.m_day_login_state_toc)mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(Protocol.MSGID.m_day_login_state_toc, message, 2);
        }
    }

    public class DayLoginGetGiftModel : Model
    {
        private proto.m_day_login_get_gift_toc message;

        public override bool Update()
        {
            return false;
        }

        public override void setData(MemoryStream stream)
        {
            message = new proto.m_day_login_get_gift_toc();
            message = (proto.m_day_login_get_gift_toc)mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(Protocol.MSGID.m_day_login_get_gift_toc, message, 2);

            // Success and failure are handled here in setData rather than in Update, so they take
            // effect as soon as the reply is read.
            if (message.result == (int)proto.ResultTips.succeed)
            {
                UIDayLogin parent = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_DayLogin) as UIDayLogin;
                if (parent != null)
                    parent.GetGoods();
                // Player data is applied only when exactly one change is sent, by wrapping it in a
                // GetPlayerInfoModel handed to the model manager.
                if (message.player_change.Count == 1)
                {
                    GetPlayerInfoModel gp = new GetPlayerInfoModel();
                    gp.setData(message.player_change[0]);
                    mySingleton<MyModelManager>.Instance.AddModel(gp, false);
                } 
            }
            else
            {
                mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));
            }
        }
    }
}
