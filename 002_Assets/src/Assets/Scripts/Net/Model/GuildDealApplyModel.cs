/*
 * Deserializes the reply to dealing with a guild application. On Update, it passes only the result
 * code to the guild management screen when that screen is open; no list or guild data is
 * forwarded.
 */
using model;
using System.IO;
using ProtoBuf;

namespace model
{
	public class GuildDealApplyModel : Model
	{
		/// <summary>
		/// The parsed reply; only its result field is read here.
		/// </summary>
		private proto.m_guild_deal_apply_toc message;

		public override bool Update()
		{
			if(mySingleton<MyUIManager>.Instance.UI_Control!=null && mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer!=null)
			{
				UIGuildManage ui = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_GuildManage) as UIGuildManage;
				if(ui != null)
					ui.setDealApply(message.result);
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
			message = new proto.m_guild_deal_apply_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog((int)mypacket.PacketType.Guild_Deal_Apply, message, 2);
		}


	}
}
