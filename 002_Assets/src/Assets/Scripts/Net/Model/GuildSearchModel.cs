/*
 * Deserializes the guild search reply. On Update, it passes the matching guilds, together with the
 * reply's search_str, to the guild screen when that screen is open in the current layer.
 */
using model;
using System.IO;
using ProtoBuf;

namespace model
{
	public class GuildSearchModel : Model
	{
		private proto.m_guild_search_toc message;

		public override bool Update()
		{
			if(mySingleton<MyUIManager>.Instance.UI_Control!=null && mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer!=null)
			{
				UIGuild ui = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_Guild) as UIGuild;
				if(ui != null)
					ui.setSearchList(message.guild_list, message.search_str);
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
			message = new proto.m_guild_search_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog((int)mypacket.PacketType.Guild_Search, message, 2);
		}


	}
}
