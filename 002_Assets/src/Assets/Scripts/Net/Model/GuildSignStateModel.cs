/*
 * Deserializes the player's guild sign-in state. Update has two modes, chosen by the guild
 * manager's IsSign flag. While the flag is set, an unsigned state raises IsSignPoint and the flag
 * is then cleared; otherwise, the state goes to the sign screen if it is open.
 */
using model;
using System.IO;
using ProtoBuf;

namespace model
{
	public class GuildSignStateModel : Model
	{
		private proto.m_guild_sign_state_toc message;

		public override bool Update()
		{
			if(mySingleton<MyGuildManage>.Instance.IsSign)
			{
				// 没有签到，提示
				if(message.sign_state == 0)
				{
					mySingleton<MyGuildManage>.Instance.IsSignPoint = true;
				}

				// Clearing IsSign here means only the first state reply after it is set feeds the
				// point flag; later replies go to the screen.
				mySingleton<MyGuildManage>.Instance.IsSign = false;
			}
			else
			{
				if(mySingleton<MyUIManager>.Instance.UI_Control!=null && 
				   mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_GuildSign)!=null)
				{
					UIGuildSign ui = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_GuildSign) as UIGuildSign;
					ui.setSignState(message.sign_state);
				}
			}
			return false;
		}

		/// <summary>
		/// 解析
		/// </summary>
		/// <param name="stream"></param>
		public override void setData(MemoryStream stream)
		{
			// 实例化消息原形
			message = new proto.m_guild_sign_state_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog((int)mypacket.PacketType.Guild_Sign_State, message, 2);
		}


	}
}
