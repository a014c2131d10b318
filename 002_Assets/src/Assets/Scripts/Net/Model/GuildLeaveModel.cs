/*
 * Deserializes the reply to leaving the guild. On Update, it passes the result code to the
 * my-guild screen if that screen is open; unlike the disband paths, it does not call the guild
 * manager's setLeaveGuild.
 */
using model;
using System.IO;
using ProtoBuf;

namespace model
{
	public class GuildLeaveModel : Model
	{
		private proto.m_guild_leave_toc message;

		public override bool Update()
		{
			if(mySingleton<MyUIManager>.Instance.UI_Control!=null && mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer!=null)
			{
				UIMyGuild ui = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_GuildMine) as UIMyGuild;
				if(ui != null)
					ui.setLeaveGuild(message.result);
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
			message = new proto.m_guild_leave_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog((int)mypacket.PacketType.Guild_Leave, message, 2);
		}


	}
}
