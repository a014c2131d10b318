/*
 * Deserializes the reply to changing the guild's auto-deal setting. On Update, it passes the
 * returned guild info and result code to the guild management screen when that screen is open;
 * nothing is stored in the guild manager.
 */
using model;
using System.IO;
using ProtoBuf;

namespace model
{
	public class GuildChangeAutoDealModel : Model
	{
		private proto.m_guild_change_auto_deal_toc message;

		public override bool Update()
		{
			if(mySingleton<MyUIManager>.Instance.UI_Control!=null && mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer!=null)
			{
				UIGuildManage ui = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_GuildManage) as UIGuildManage;
				// The as cast yields null when no screen by that name exists, so the call is
				// skipped.
				if(ui != null)
					ui.setChangeAutoDeal(message.guild_info, message.result);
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
			message = new proto.m_guild_change_auto_deal_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog((int)mypacket.PacketType.Guild_Change_Auto_Deal, message, 2);
		}


	}
}
