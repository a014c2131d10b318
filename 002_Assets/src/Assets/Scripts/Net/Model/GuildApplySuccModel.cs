/*
 * Deserializes the notice that a join application succeeded. On Update, it passes the guild id and
 * name straight to the guild manager's setApplySucc without looking up any screen.
 */
using model;
using System.IO;
using ProtoBuf;

namespace model
{
	public class GuildApplySuccModel : Model
	{
		private proto.m_guild_apply_succ_toc message;

		public override bool Update()
		{
			mySingleton<MyGuildManage>.Instance.setApplySucc(message.guild_id, message.guild_name);
			return false;
		}

		/// <summary>
		/// 解析
		/// </summary>
		/// <param name="stream"></param>
		public override void setData(MemoryStream stream)
		{
			// 实例化消息原形
			message = new proto.m_guild_apply_succ_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog((int)mypacket.PacketType.Guild_Apply_Succ, message, 2);
		}


	}
}
