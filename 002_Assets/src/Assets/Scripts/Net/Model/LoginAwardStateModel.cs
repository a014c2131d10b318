/*
 * Applies login-award replies to MySignManager.LoginAwardInfo, and refreshes the award window only
 * when it is the top UI of the current layer. The state model stores the new state in Update. On
 * success the claim model stores the first state change and queues the first player change. It
 * then shows an award panel listing the goods configured for the claimed day. A failed claim shows
 * the server's notice text instead.
 */
using UnityEngine;
using System.IO;
using ProtoBuf;
using ProtoBuf.Meta;

namespace model
{
    public class LoginAwardStateModel : Model
    {
        private proto.m_login_award_state_toc message;

        public override bool Update()
        {
            // Stored before the UI checks, so the sign data is updated even when no UI control or
            // layer exists.
            mySingleton<MySignManager>.Instance.LoginAwardInfo = message.login_award_state;
            if (mySingleton<MyUIManager>.Instance.UI_Control != null && mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer != null)
            {
                // GetTop with the as cast yields null unless the award window is on top; a window
                // lower in the layer is not refreshed.
                UILoginAwards parent = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetTop() as UILoginAwards;
                if (parent != null)
                {
                    parent.Refresh();
                }
            }
            return false;
        }

        public override void setData(MemoryStream stream)
        {
            message = new proto.m_login_award_state_toc();
            message = (proto.m_login_award_state_toc)mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(Protocol.MSGID.m_login_award_state_toc, message, 2);
        }
    }


    public class LoginAwardGetModel : Model
    {
        private proto.m_login_award_get_toc message;

        public override bool Update()
        {
            if (message.result == (int)proto.ResultTips.succeed)
            {
                // Only the first entry of each change list is used; an empty list skips that step.
                if (message.login_award_state_change.Count > 0)
                {
                    mySingleton<MySignManager>.Instance.LoginAwardInfo = message.login_award_state_change[0];
                    UILoginAwards parent = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetTop() as UILoginAwards;
                    if (parent != null)
                    {
                        parent.Refresh();
                    }
                }
                if (message.player_change.Count > 0)
                {
                    GetPlayerInfoModel gp = new GetPlayerInfoModel();
                    gp.setData(message.player_change[0]);
                    mySingleton<MyModelManager>.Instance.AddModel(gp, false);
                }
                // No panel appears when no config exists for message.day.
                LoginAwardConfig config = mySingleton<MySignManager>.Instance.GetLoginAwardConfig(message.day);
                if (config != null)
                {
                    UIAwardPanel uiap = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_AwardPanel, (int)LayerDepth.NormalUI) as UIAwardPanel;
                    uiap.SetTitle(mySingleton<MyLanguageManager>.Instance.GetSysText("charge_label_first"));
                    // Clone gives the panel its own arrays, so changes made through the panel do
                    // not alter the config's arrays.
                    uiap.SetAwards(new AwardData()
                    {
                        goods_tid = (int[])config.goods_tid.Clone(),
                        goods_num = (int[])config.goods_num.Clone()
                    });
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
            message = new proto.m_login_award_get_toc();
            message = (proto.m_login_award_get_toc)mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(Protocol.MSGID.m_login_award_get_toc, message, 2);
        }
    }
}
