////////////////////////工会信息协议解释
//获取自己工会信息
using model;
using System.IO;
using ProtoBuf;
///<summary>
/// 工会模块协议解析
///</summary>

namespace model
{
    /// <summary>
    /// Parses the player's own guild info and either initializes the guild manager with it or
    /// updates the manager and later refreshes the my-guild screen on Update.
    /// </summary>
    public class GuildInfoModel : Model
    {
        private proto.m_guild_info_toc message;

		/// <summary>
		/// Set only when an already-initialized guild is refreshed, so the first load never
		/// triggers a screen refresh.
		/// </summary>
		private bool _isUpdate = false;

		public override bool Update()
		{
			if(mySingleton<MyUIManager>.Instance.UI_Control!=null && mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_GuildMine)!=null)
			{
				if(_isUpdate)
				{
					UIMyGuild ui = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_GuildMine) as UIMyGuild;
					ui.UpdateInfo();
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
            message = new proto.m_guild_info_toc();
            mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog((int)mypacket.PacketType.Guild_Info, message, 2);

			// A null guild_name on the manager's current info is taken as no guild loaded yet, so
			// the first reply goes to InitGuild and later ones go to getGuildInfo.
			if(mySingleton<MyGuildManage>.Instance.MyGuildInfo.guild_name == null)
			{
				mySingleton<MyGuildManage>.Instance.InitGuild(message.guild_info);
			}
			else
			{
				mySingleton<MyGuildManage>.Instance.getGuildInfo(message.guild_info);
				_isUpdate = true;
			}
        }


    }
}
