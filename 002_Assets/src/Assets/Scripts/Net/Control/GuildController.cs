/*
 * Sends guild requests (membership, applications, settings, sign-in and guard feeding) to
 * MyNetManager through one private Send helper, and maps the guild packet types to their reply
 * models. Requests without arguments send a null body; the rest build their proto message inline.
 * The wait flag defaults to true: getGuildInfo always passes false, and getApplyList and
 * getSignState let the caller choose. Some types, such as Guild_Be_Kick, Guild_Be_Disband and
 * Guild_Apply_Succ, get models here but are only mapped, never sent, by this class.
 */
using System.Collections.Generic;

namespace control
{
    public class GuildController : control.Controller
    {
        public GuildController()
            : base(true)
        {
        }

        /// <summary>
        /// Twenty-eight packet types each get a new model; any other type returns null.
        /// </summary>
        public override model.Model PaketMessageHandler(mypacket.PacketType eType)
        {
            switch (eType)
            {
                case mypacket.PacketType.Guild_Info: return new model.GuildInfoModel();
                case mypacket.PacketType.Guild_Create: return new model.GuildCreateModel();
                case mypacket.PacketType.Guild_Apply: return new model.GuildApplyModel();
                case mypacket.PacketType.Guild_Has_Apply: return new model.GuildHasApplyModel();
                case mypacket.PacketType.Guild_Apply_List: return new model.GuildApplyListModel();
                case mypacket.PacketType.Guild_Deal_Apply: return new model.GuildDealApplyModel();
                case mypacket.PacketType.Guild_Apply_Succ: return new model.GuildApplySuccModel();
                case mypacket.PacketType.Guild_Kick: return new model.GuildKickModel();
                case mypacket.PacketType.Guild_Be_Kick: return new model.GuildBeKickModel();
                case mypacket.PacketType.Guild_Disband: return new model.GuildDisbandModel();
                case mypacket.PacketType.Guild_Be_Disband: return new model.GuildBeDisbandModel();
                case mypacket.PacketType.Guild_Leave: return new model.GuildLeaveModel();
                case mypacket.PacketType.Guild_Change_Notice: return new model.GuildChangeNoticeModel();
                case mypacket.PacketType.Guild_List: return new model.GuildListModel();
                case mypacket.PacketType.Guild_Search: return new model.GuildSearchModel();
                case mypacket.PacketType.Guild_Member_List: return new model.GuildMemberListModel();
                case mypacket.PacketType.Guild_Event_List: return new model.GuildEventListModel();
                case mypacket.PacketType.Guild_Change_Auto_Deal: return new model.GuildChangeAutoDealModel();
                case mypacket.PacketType.Guild_Change_Level_Limit: return new model.GuildChangeLevelLimitModel();
                case mypacket.PacketType.Guild_Sign: return new model.GuildSignModel();
                case mypacket.PacketType.Guild_Change_Player_Msg: return new model.GuildChangePlayerMessageModel();
                case mypacket.PacketType.Guild_Change_Master: return new model.GuildChangeMasterModel();
                case mypacket.PacketType.Guild_Sign_State: return new model.GuildSignStateModel();
                case mypacket.PacketType.Guild_Change_Icon: return new model.GuildChangeIconModel();
                case mypacket.PacketType.Guild_Guard_State: return new model.GuildGuardStateModel();
                case mypacket.PacketType.Guild_Guard_Feed_Goods: return new model.GuildGuardFeedGoodsModel();
                case mypacket.PacketType.Guild_Guard_Feed_Gold_State: return new model.GuildGuardFeedGoldStateModel();
                case mypacket.PacketType.Guild_Guard_Feed_Gold: return new model.GuildGuardFeedGoldModel();
            }
            return null;
        }

        /// <summary>
        /// Every request of this class goes through here. The PacketType is cast to ushort, and tos
        /// and wait are passed on unchanged; callers with nothing to send leave tos null.
        /// </summary>
        void Send(mypacket.PacketType id, object tos = null, bool wait = true)
        {
            mySingleton<MyNetManager>.Instance.Send((ushort)id, tos, wait);
        }

        public void getGuildInfo()
        {
            // Passes false for wait, unlike the other fetches here, which keep the default.
            Send(mypacket.PacketType.Guild_Info, null, false);
        }

        public void getGuildList()
        {
            Send(mypacket.PacketType.Guild_List);
        }

        public void searchGuild(string search)
        {
            // The search text is sent as given, as search_str.
            Send(mypacket.PacketType.Guild_Search, new proto.m_guild_search_tos { search_str = search });
        }

        public void joinGuild(int guild_id)
        {
            // Joining goes out as a Guild_Apply packet carrying the guild id.
            Send(mypacket.PacketType.Guild_Apply, new proto.m_guild_apply_tos { guild_id = guild_id });
        }

        public void createGuild(string name, int icon, string notice)
        {
            // Name, icon and notice travel in one message, and this method makes no check on any
            // of them.
            Send(mypacket.PacketType.Guild_Create, new proto.m_guild_create_tos { guild_name = name, icon = icon, notice = notice });
        }

        public void getMemberList()
        {
            // The member, event and guild list fetches send no body and wait with the default of
            // true.
            Send(mypacket.PacketType.Guild_Member_List);
        }

        // wait: false for the red dot asked after entering the game
        public void getApplyList(bool wait = true)
        {
            Send(mypacket.PacketType.Guild_Apply_List, null, wait);
        }

        // type: 0 agree, 1 refuse
        public void dealApply(int type, int player_id)
        {
            Send(mypacket.PacketType.Guild_Deal_Apply, new proto.m_guild_deal_apply_tos { type = type, player_id = player_id });
        }

        public void getEventList()
        {
            Send(mypacket.PacketType.Guild_Event_List);
        }

        public void kickGuild(int player_id)
        {
            Send(mypacket.PacketType.Guild_Kick, new proto.m_guild_kick_tos { player_id = player_id });
        }

        public void changeMaster(int player_id)
        {
            // Handing over the master role names the new master by player id, in the same way that
            // kicking names the member to remove.
            Send(mypacket.PacketType.Guild_Change_Master, new proto.m_guild_change_master_tos { player_id = player_id });
        }

        public void changeNotice(string notice)
        {
            Send(mypacket.PacketType.Guild_Change_Notice, new proto.m_guild_change_notice_tos { notice = notice });
        }

        public void changePlayerMsg(string msg)
        {
            // changePlayerMsg sets the player message and changeNotice sets the guild notice; both
            // send the string unchanged.
            Send(mypacket.PacketType.Guild_Change_Player_Msg, new proto.m_guild_change_player_msg_tos { msg = msg });
        }

        public void changeAutoDeal(int auto_deal)
        {
            Send(mypacket.PacketType.Guild_Change_Auto_Deal, new proto.m_guild_change_auto_deal_tos { auto_deal = auto_deal });
        }

        public void changeLevelLimit(int level)
        {
            // The level argument goes out as level_limit.
            Send(mypacket.PacketType.Guild_Change_Level_Limit, new proto.m_guild_change_level_limit_tos { level_limit = level });
        }

        public void changeIcon(int icon)
        {
            Send(mypacket.PacketType.Guild_Change_Icon, new proto.m_guild_change_icon_tos { icon = icon });
        }

        public void leaveGuild()
        {
            // Leaving, disbanding and signing carry no body, only the packet id.
            Send(mypacket.PacketType.Guild_Leave);
        }

        public void disbandGuild()
        {
            Send(mypacket.PacketType.Guild_Disband);
        }

        public void guildSign()
        {
            Send(mypacket.PacketType.Guild_Sign);
        }

        public void getSignState(bool wait = true)
        {
            // wait is passed through, as in getApplyList.
            Send(mypacket.PacketType.Guild_Sign_State, null, wait);
        }

        public void GetGuardState()
        {
            Send(mypacket.PacketType.Guild_Guard_State);
        }

        public void SetFeedGoods(List<proto.p_goods_list> list)
        {
            // The goods list is set as goods_list as it is; this method adds nothing to it and
            // does not check it for null or empty.
            Send(mypacket.PacketType.Guild_Guard_Feed_Goods, new proto.m_guild_guard_feed_goods_tos { goods_list = list });
        }

        public void GetGuardFeedGoldState()
        {
            Send(mypacket.PacketType.Guild_Guard_Feed_Gold_State);
        }

        public void SetFeedGold()
        {
            // Feeding gold carries no amount or body. GetGuardFeedGoldState is the separate
            // request for the feeding state.
            Send(mypacket.PacketType.Guild_Guard_Feed_Gold);
        }
    }
}
