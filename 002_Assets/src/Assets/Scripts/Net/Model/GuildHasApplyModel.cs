/*
 * Handles the notice that the guild has a pending application. setData raises the guild manager's
 * IsPoint flag and queues a Guild track-point type; Update does nothing.
 */
using model;
using System.IO;
using ProtoBuf;

namespace model
{
	public class GuildHasApplyModel : Model
	{
		private proto.m_guild_has_apply_toc message;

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
			message = new proto.m_guild_has_apply_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog((int)mypacket.PacketType.Guild_Has_Apply, message, 2);

			mySingleton<MyGuildManage>.Instance.IsPoint = true;
			mySingleton<MyTrackPointManager>.Instance.EnqueueType(TrackPointType.Guild);
		}


	}
}
