/*
 * Deserializes the reply to a guild notice change and applies the returned guild info and result
 * through the guild manager's UpdateGuild inside setData. Update has nothing to do.
 */
using model;
using System.IO;
using ProtoBuf;

namespace model
{
	public class GuildChangeNoticeModel : Model
	{
		private proto.m_guild_change_notice_toc message;

		public override bool Update()
		{
			return false;
		}

		/// <summary>
		/// 解析
		/// </summary>
		/// <param name="stream"></param>
		public override void setData(MemoryStream stream)
		{
			// 实例化消息原形
			message = new proto.m_guild_change_notice_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog((int)mypacket.PacketType.Guild_Change_Notice, message, 2);
			mySingleton<MyGuildManage>.Instance.UpdateGuild(message.guild_info, message.result);
		}


	}
}
