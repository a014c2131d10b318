/*
 * Deserializes the reply to changing a member's message. On Update, it passes the returned member
 * info and result code to the my-guild screen when that screen is open in the current layer.
 */
using model;
using System.IO;
using ProtoBuf;

namespace model
{
	public class GuildChangePlayerMessageModel : Model
	{
		/// <summary>
		/// Holds the parsed reply between setData and Update; Update reads it, so setData must have
		/// run first.
		/// </summary>
		private proto.m_guild_change_player_msg_toc message;

		public override bool Update()
		{
			if(mySingleton<MyUIManager>.Instance.UI_Control!=null && mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer!=null)
			{
				UIMyGuild ui = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_GuildMine) as UIMyGuild;
				if(ui != null)
					ui.setChangeMsg(message.member_info, message.result);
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
			message = new proto.m_guild_change_player_msg_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog((int)mypacket.PacketType.Guild_Change_Player_Msg, message, 2);
		}


	}
}
