/*
 * Deserializes the reply to feeding goods to the guild guard. Update reports success or failure to
 * the guard screen's feed-goods part when the screen exists. On failure, it also shows the server
 * notice for the result, even if the screen is closed.
 */
using model;
using System.IO;
using ProtoBuf;

namespace model
{
	public class GuildGuardFeedGoodsModel : Model
	{
		private proto.m_guild_guard_feed_goods_toc message;

		public override bool Update()
		{
			// Looked up once before the branch because both outcomes use it.
			UIGuildGuard ui = MyGuildManage.GetUI(UIConfig.ui_GuildGuard) as UIGuildGuard;
				
			if(message.result == (int)proto.ResultTips.succeed)
			{
				if(ui != null)
					ui.UIFeedGoods.FeedResult(true);
            }
			else
			{
				if(ui != null)
					ui.UIFeedGoods.FeedResult(false);
				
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
			message = new proto.m_guild_guard_feed_goods_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog((int)mypacket.PacketType.Guild_Guard_Feed_Goods, message, 2);
		}


	}
}
