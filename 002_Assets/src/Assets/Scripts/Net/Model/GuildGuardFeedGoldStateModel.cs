/*
 * Deserializes the guard's gold-feeding state. On Update, it passes that state to the feed-gold
 * part of the guard screen if GetUI finds the screen; no result code is checked, unlike the feed
 * reply.
 */
using model;
using System.IO;
using ProtoBuf;

namespace model
{
	public class GuildGuardFeedGoldStateModel : Model
	{
		private proto.m_guild_guard_feed_gold_state_toc message;

		public override bool Update()
		{
			UIGuildGuard ui = MyGuildManage.GetUI(UIConfig.ui_GuildGuard) as UIGuildGuard;
			if(ui != null)
				ui.UIFeedGold.SetState(message.state);
			
			return false;
		}

		/// <summary>
		/// 解析
		/// </summary>
		/// <param name="stream"></param>
		public override void setData(MemoryStream stream)
		{
			// 实例化消息原形
			message = new proto.m_guild_guard_feed_gold_state_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog((int)mypacket.PacketType.Guild_Guard_Feed_Gold_State, message, 2);
		}


	}
}
