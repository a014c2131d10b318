/*
 * Handles the lucky-wheel award reply entirely in setData, since Update only returns false. On
 * success an open thanksgiving window is told to run GetStarAward, and a single player change is
 * queued as a GetPlayerInfoModel. Any other result shows the server notice.
 */
using UnityEngine;
using System.IO;
using ProtoBuf;
using ProtoBuf.Meta;

namespace model
{
    public class LuckyWheelGetAwardModel : Model
    {
        private proto.m_lucky_wheel_get_award_toc message;

        public override bool Update()
        {
            return false;
        }

        public override void setData(MemoryStream stream)
        {
            message = new proto.m_lucky_wheel_get_award_toc();
            message = (proto.m_lucky_wheel_get_award_toc)mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(Protocol.MSGID.m_lucky_wheel_get_award_toc, message, 2);

            if (message.result == (int)proto.ResultTips.succeed)
            {
                UIThanksgiving parent = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_Thanksgiving) as UIThanksgiving;
                if (parent != null)
                    parent.GetStarAward();
                // Player data is applied only when exactly one change is sent; zero or several
                // changes are ignored.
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
