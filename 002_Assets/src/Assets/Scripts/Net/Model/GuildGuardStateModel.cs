/*
 * Deserializes the guild guard state reply. On success, Update passes guard_state to the guard
 * screen when GetUI finds it; on failure, it shows the server notice text for the result code
 * instead.
 */
using model;
using System.IO;
using ProtoBuf;

namespace model
{
	public class GuildGuardStateModel : Model
	{
		private proto.m_guild_guard_state_toc message;

		public override bool Update()
		{
			if(message.result == (int)proto.ResultTips.succeed)
			{
				// The screen is only looked up on success, since the failure path needs no screen.
				UIGuildGuard ui = MyGuildManage.GetUI(UIConfig.ui_GuildGuard) as UIGuildGuard;
				if(ui != null)
					ui.SetState(message.guard_state);
			}
			else
			{
				mySingleton<MyUIManager>.Instance.UI_TextTint.Show(
					mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));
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
			message = new proto.m_guild_guard_state_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog((int)mypacket.PacketType.Guild_Guard_State, message, 2);
		}


	}
}
