/*
 * Handles the guild apply-list reply. setData deserializes the message, and Update later uses it
 * either to set the guild manager's point flag during initialization or to hand the list to the
 * open guild management screen.
 */
using model;
using System.IO;
using ProtoBuf;

namespace model
{
	public class GuildApplyListModel : Model
	{
		private proto.m_guild_apply_list_toc message;

		public override bool Update()
		{
			// While IsInit is set, the reply only raises IsPoint when it succeeded with at least
			// one application. IsInit is then cleared, so the next reply goes to the UI instead.
			if(mySingleton<MyGuildManage>.Instance.IsInit)
			{
				if(message.result == (int)proto.ResultTips.succeed && message.apply_list.Count > 0)
				{
					mySingleton<MyGuildManage>.Instance.IsPoint = true;
				}

				mySingleton<MyGuildManage>.Instance.IsInit = false;
			}
			else
			{
				if(mySingleton<MyUIManager>.Instance.UI_Control!=null && mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer!=null)
				{
					UIGuildManage ui = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_GuildManage) as UIGuildManage;
					if(ui != null)
						ui.setApplyList(message.apply_list, message.result);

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
			message = new proto.m_guild_apply_list_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog((int)mypacket.PacketType.Guild_Apply_List, message, 2);
		}


	}
}
