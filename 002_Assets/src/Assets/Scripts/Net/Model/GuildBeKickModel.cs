/*
 * Deserializes the notice that the player was kicked from the guild. Update routes it to setBeKick
 * on the my-guild screen when that screen is found in the current layer, or to the guild manager's
 * setBeKick otherwise.
 */
using model;
using System.IO;
using ProtoBuf;

namespace model
{
	public class GuildBeKickModel : Model
	{
		private proto.m_guild_be_kick_toc message;

		public override bool Update()
		{
			// The screen is looked up twice: once to test it and once to cast it for the call.
			if(mySingleton<MyUIManager>.Instance.UI_Control!=null && mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_GuildMine)!=null)
			{
				UIMyGuild ui = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_GuildMine) as UIMyGuild;
				ui.setBeKick();
			}
			else
			{
				mySingleton<MyGuildManage>.Instance.setBeKick();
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
			message = new proto.m_guild_be_kick_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog((int)mypacket.PacketType.Guild_Be_Kick, message, 2);
		}


	}
}
