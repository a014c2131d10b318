/*
 * Handles the reply to creating a guild. setData deserializes it and hands the guild info and
 * result to the guild manager. On success with exactly one player change, it records the spend,
 * queues a player-info model and clears IsCreate; otherwise it shows the server notice for the
 * result. Update then gives the guild info to the create screen, but only on success.
 */
using model;
using System.IO;
using ProtoBuf;

namespace model
{
	public class GuildCreateModel : Model
	{
		private proto.m_guild_create_toc message;

		public override bool Update()
		{
			if(message.result == (int)proto.ResultTips.succeed)
			{
				if(mySingleton<MyUIManager>.Instance.UI_Control!=null && mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer!=null)
				{
					UICreateGuild ui = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_GuildCreate) as UICreateGuild;
					if(ui != null)
						ui.setGuild(message.guild_info, message.result);
				}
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
			message = new proto.m_guild_create_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog((int)mypacket.PacketType.Guild_Create, message, 2);

			mySingleton<MyGuildManage>.Instance.UpdateGuild(message.guild_info, message.result);

			if(message.result == (int)proto.ResultTips.succeed && message.player_change.Count == 1)
			{
				// 统计我花费了多少钱
				DC_MONEY_TYPE.DCStatLost("创建公会", message.player_change[0]);
				
				// The changed player data is routed through a GetPlayerInfoModel added to the
				// model manager rather than being applied here.
				GetPlayerInfoModel model = new GetPlayerInfoModel();
				model.setData(message.player_change[0]);
				
				mySingleton<MyModelManager>.Instance.AddModel(model, false);
				
				mySingleton<MyGuildManage>.Instance.IsCreate = false;
			}
			else
			{
				mySingleton<MyUIManager>.Instance.UI_TextTint.Show(
					mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));
			}
		}


	}
}
