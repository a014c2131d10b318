/*
 * Handles the reply to the guild sign-in. setData deserializes it and, on success with exactly one
 * player change, queues a GetPlayerInfoModel built from that change. Update then passes the same
 * player changes and result to the sign screen if it is open.
 */
using model;
using System.IO;
using ProtoBuf;

namespace model
{
	public class GuildSignModel : Model
	{
		private proto.m_guild_sign_toc message;

		public override bool Update()
		{
			if(mySingleton<MyUIManager>.Instance.UI_Control!=null && mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer!=null)
			{
				UIGuildSign ui = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_GuildSign) as UIGuildSign;
				if(ui != null)
					ui.setSign(message.player_change, message.result);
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
			message = new proto.m_guild_sign_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog((int)mypacket.PacketType.Guild_Sign, message, 2);
			// A failed reply, or one without exactly one change, queues nothing here; the screen
			// still receives the result in Update.
			if(message.result == (int)proto.ResultTips.succeed)
			{
				if(message.player_change.Count == 1)
				{
					GetPlayerInfoModel model = new GetPlayerInfoModel();
					model.setData(message.player_change[0]);
					
					mySingleton<MyModelManager>.Instance.AddModel(model, false);
				}
			}
		}


	}
}
