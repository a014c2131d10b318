/*
 * Handles the reply to feeding gold to the guild guard. On success, Update finds the guard screen
 * through MyGuildManage.GetUI, shows a crit and sets the feed state when exactly one state is
 * present, and queues a player-info model for a single player change. On failure, it shows the
 * server notice for the result.
 */
using model;
using System.IO;
using ProtoBuf;

namespace model
{
	public class GuildGuardFeedGoldModel : Model
	{
		private proto.m_guild_guard_feed_gold_toc message;

		public override bool Update()
		{
			if(message.result == (int)proto.ResultTips.succeed)
			{
				UIGuildGuard ui = MyGuildManage.GetUI(UIConfig.ui_GuildGuard) as UIGuildGuard;
				// Crit values of 1 or less are not shown. For example, with crit 2 and one state,
				// ShowCrit receives 2 and that state's times.
				if(ui != null && message.crit > 1 && message.state.Count == 1)
				{
					ui.UIFeedGold.ShowCrit(message.crit, message.state[0].times);
				}

				if(ui != null && message.state.Count == 1)
				{
					ui.UIFeedGold.SetState(message.state[0]);
				}

				if(message.player_change.Count == 1)
				{
					GetPlayerInfoModel model = new GetPlayerInfoModel();
					model.setData(message.player_change[0]);
					
					mySingleton<MyModelManager>.Instance.AddModel(model, false);
				}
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
			message = new proto.m_guild_guard_feed_gold_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog((int)mypacket.PacketType.Guild_Guard_Feed_Gold, message, 2);
		}


	}
}
