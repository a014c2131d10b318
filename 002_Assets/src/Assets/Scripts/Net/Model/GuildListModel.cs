/*
 * Deserializes the guild list reply. On Update, it passes the list to the guild screen if that
 * screen is open in the current layer; the result code is not read.
 */
using model;
using System.IO;
using ProtoBuf;

namespace model
{
	public class GuildListModel : Model
	{
		private proto.m_guild_list_toc message;

		public override bool Update()
		{
			if(mySingleton<MyUIManager>.Instance.UI_Control!=null && mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer!=null)
			{
				// The as cast gives null when no screen by that name is found, and the list is
				// then not used.
				UIGuild ui = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_Guild) as UIGuild;
				if(ui != null)
					ui.setGuildList(message.guild_list);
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
			message = new proto.m_guild_list_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog((int)mypacket.PacketType.Guild_List, message, 2);
		}


	}
}
