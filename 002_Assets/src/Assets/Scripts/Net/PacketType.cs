/*
 * Defines the ushort ids carried in each frame's 2-byte id field; MyNetManager casts between this
 * enum and the wire value both ways. Each module's ids start at module*1000+1 and run without
 * gaps. No id is 0, the value MyNetManager's wait tracking treats as none. Dispatch pairs a reply
 * with the waiting request only by equal ids.
 */
namespace mypacket
{
    /// <summary>
    /// 协议号: one id per request/reply pair, shared by the m_*_tos and its m_*_toc (a toc without a tos, pushed by the
    /// server, has its own). Id = module * 1000 + the pair's place in its module in the knownTypes order of
    /// ProtoModelSerializerCreator; modules are numbered in that order from 14 (tower) on, so guild is 22.
    /// </summary>
    public enum PacketType : ushort
    {
        // tower
        Tower_TeamInfo = 14001,
        /// <summary>
        /// Read by TowerInfoModel, whose success sets MyBattleManager.TowerStage.
        /// </summary>
        Tower_Info = 14002,
        /// <summary>
        /// Its reply is read by TowerEnterModel through DungeonEnterModel, the base that
        /// Dungeon_Enter (25001) also relies on.
        /// </summary>
        Tower_Enter = 14003,
        Tower_Battle_Info = 14004,
        Tower_Open_Chest = 14005, // m_tower_open_treasure
        /// <summary>
        /// After a succeeding reset, TowerResetModel asks for the tower's state again through
        /// towerController.
        /// </summary>
        Tower_Reset = 14006,

        // task
        Task_List = 15001,
        /// <summary>
        /// Read by TaskFinishModel, which passes player_change to Succeed.
        /// </summary>
        Task_Finish = 15002,
        Task_Update = 15003, // m_task_update_toc only

        // robpit
        Robpit_Pit_List = 16001,
        Robpit_Info = 16002,
        Robpit_My_Pit = 16003,
        Robpit_Occupy = 16004,
        /// <summary>
        /// Read by RobpitChallengeModel, the one robpit model that does not call Succeed.
        /// </summary>
        Robpit_Challenge = 16005,
        /// <summary>
        /// Read by RobpitChallengeResultModel, which passes player_change to Succeed.
        /// </summary>
        Robpit_Challenge_Result = 16006,
        Robpit_Change_Defenders = 16007,
        Robpit_Giveup = 16008,

        // rank
        Rank_Info = 17001,

        // player
        GetPlayerInfo = 18001,
        MidasInfo = 18002, // m_player_gold_hand_state
        MidasClick = 18003, // m_player_gold_hand
        PlayerChangeName = 18004,
        PlayerChangeAvatar = 18005,
        PlayerEnergyInfo = 18006, // m_player_power_info
        PlayerEnergyBuy = 18007, // m_player_buy_power
        PlayerGetVipGift = 18008,
        SetClientValue = 18009,
        GetClientValue = 18010,
        ChargeShopInfo = 18011, // m_player_charge_shop_buy_times
        ChargeShopBuy = 18012,
        ChargeState = 18013,
        ChargeAccAward = 18014,
        ChargeContAward = 18015,
        ChargeFirstState = 18016,
        ChargeGetFirstAward = 18017,
        PlayerGiftCard = 18018,
        ChargeSectionAcc = 18019,
        ChargeSectionAcc_Award = 18020,
        /// <summary>
        /// Read by SignInfoModel; this id and the next three are the sign replies, whose models sit
        /// outside the model namespace.
        /// </summary>
        NEW_Sign_State = 18021,
        NEW_Sign = 18022,
        NEW_Sign_Patch = 18023, // m_player_sign_old
        NEW_Sign_Get_Treasure = 18024,
        ChargeInfo = 18025, // m_player_charge_info_toc only

        // mail
        Mail_List = 19001,
        Mail_Read = 19002,
        Mail_Get_Attachment = 19003,
        Mail_Has_New = 19004, // m_mail_has_new_toc only

        // hero
        Hero_Get_Hero_List = 20001,
        Hero_Get_Formation = 20002,
        Hero_Set_Formation = 20003,
        Hero_Equip = 20004,
        Hero_Unequip = 20005,
        Hero_Upgrade_Star = 20006,
        Hero_Use_Card = 20007,
        /// <summary>
        /// 20008, the eighth hero pair, read by HeroSkillUpgradeModel; HeroBuySkillPoint follows at
        /// 20009.
        /// </summary>
        HeroUpgradeSkill = 20008,
        HeroBuySkillPoint = 20009,

        // guild_war
        Guild_War_Get_State = 21001,
        Guild_War_Round1_Player_State = 21002,
        Guild_War_Round1_Challenge = 21003,
        Guild_War_Round1_Challenge_Result = 21004,
        Guild_War_Round1_Hurt_List = 21005,
        Guild_War_Agenda_Info = 21006,
        Guild_War_Basic_Info = 21007,
        Guild_War_Detail_Info = 21008,
        Guild_War_Member_List = 21009,
        Guild_War_Set_Defender = 21010,
        Guild_War_Kick = 21011,
        Guild_War_Defender_Limit = 21012,
        Guild_War_Set_Buff = 21013,
        Guild_War_Defend = 21014,
        Guild_War_Defend_Change_Hero = 21015,
        Guild_War_Defender_Level_Limit = 21016,
        Guild_War_Defender_Level_Limit_List = 21017,
        Guild_War_Guess = 21018,
        Guild_War_Round2_War_Basic_Info = 21019,
        Guild_War_Round2_War_Detail_Info = 21020,
        Guild_War_Forbid_Attack = 21021,
        Guild_War_Round2_Challenge = 21022,
        Guild_War_Round2_Challenge_Result = 21023,
        Guild_War_Rank = 21024,
        Guild_War_Award_List = 21025,
        Guild_War_Member_Contribution_List = 21026,
        Guild_War_Assign_Award = 21027,
        Guild_War_My_Hero_Attr = 21028,
        Guild_War_Guess_List = 21029,
        Guild_War_Break = 21030,
        Guild_War_Attacker_Buff_State = 21031,
        Guild_War_Attacker_Buff_Buy = 21032,

        // guild
        Guild_Info = 22001,
        Guild_Create = 22002,
        Guild_Apply = 22003,
        Guild_Has_Apply = 22004, // m_guild_has_apply_toc only
        Guild_Apply_List = 22005,
        Guild_Deal_Apply = 22006,
        Guild_Apply_Succ = 22007, // m_guild_apply_succ_toc only
        Guild_Kick = 22008,
        Guild_Be_Kick = 22009, // m_guild_be_kick_toc only
        Guild_Disband = 22010,
        Guild_Be_Disband = 22011, // m_guild_be_disband_toc only
        Guild_Leave = 22012,
        Guild_Change_Notice = 22013,
        Guild_List = 22014,
        Guild_Search = 22015,
        Guild_Member_List = 22016,
        Guild_Event_List = 22017,
        Guild_Change_Auto_Deal = 22018,
        Guild_Change_Level_Limit = 22019,
        Guild_Sign = 22020,
        Guild_Change_Player_Msg = 22021,
        Guild_Change_Master = 22022,
        Guild_Sign_State = 22023,
        Guild_Change_Icon = 22024,
        Guild_Guard_State = 22025,
        Guild_Guard_Feed_Goods = 22026,
        Guild_Guard_Feed_Gold_State = 22027,
        Guild_Guard_Feed_Gold = 22028,

        // goods
        Goods_Get_Goods_List = 23001,
        Goods_Use = 23002,
        Goods_Strengthen = 23003,
        Goods_Upgrade_Star = 23004,
        /// <summary>
        /// Read by ShopInfoModel; buy and refresh replies also queue that model themselves, so it
        /// runs without a frame of this id too.
        /// </summary>
        Goods_Shop_Info = 23005,
        /// <summary>
        /// On success ShopBuyModel queues a ShopInfoModel holding only the shop id, so the open
        /// screens of that shop update without a new server message.
        /// </summary>
        Goods_Shop_Buy = 23006,
        Goods_Shop_Refresh = 23007,
        Goods_Shop_Sell = 23008,
        /// <summary>
        /// Read by TreasureboxInfoModel, which fills the chest screen only if that screen is open.
        /// </summary>
        Goods_Treasurebox_Info = 23009,
        /// <summary>
        /// Its awards go through TowerChestModel.ShowAwards, the same path as Tower_Open_Chest
        /// (14005).
        /// </summary>
        Goods_Treasurebox_Open = 23010,
        Goods_Compose = 23011,
        Goods_Open_Box = 23012,
        Goods_Shop_Open = 23013, // m_goods_shop_open_toc only
        Goods_Resolve = 23014,

        // gateway
        Gateway_Account_Login = 24001,
        Gateway_Server_List = 24002,

        // dungeon
        Dungeon_Enter = 25001,
        /// <summary>
        /// DungeonFinishModel.ShowResult is also used by the tower battle result, 14004.
        /// </summary>
        Dungeon_Finish = 25002,
        Dungeon_State = 25003,
        Dungeon_Farm = 25004,
        Dungeon_Reset = 25005,
        Dungeon_Treasure_State = 25006,
        Dungeon_Treasure_Open = 25007,

        // chat (26 is common: p_* types only)
        Chat_Notice = 27001, // m_chat_notice_toc only
        Chat_Notice_String = 27002, // m_chat_notice_string_toc only
        /// <summary>
        /// Sent and received as the id bytes 69 7B (27003 = 0x697B).
        /// </summary>
        Chat_Chat = 27003,
        Chat_Msg = 27004, // m_chat_msg_toc only
        Chat_Channel_Open = 27005,
        Chat_Channel_Close = 27006,
        Chat_Has_New = 27007, // m_chat_has_new_toc only
        Chat_Black_List_Get = 27008,
        Chat_Black_List_Set = 27009,
        Chat_Black_List_Cancel = 27010,

        // arena
        Arena_Info = 28001,
        Arena_Challenge = 28002,
        Arena_Challenge_Result = 28003,
        Arena_Challenge_Time_Reset = 28004,
        Arena_Challenge_Times_Reset = 28005,
        Arena_Battle_Record_List = 28006,
        Arena_Battle_Record = 28007,
        Arena_Change_Target = 28008,
        Arena_Battle_Record_Update = 28009, // m_arena_battle_record_update_toc only
        Arena_Change_Defender = 28010,
        Arena_Rank_List = 28011,
        Arena_Rank_Player = 28012,

        // activity: daily_activity, day_login, lucky_wheel, rank_activity
        Todolist_List = 29001, // m_daily_activity_list
        Todolist_Finish = 29002, // m_daily_activity_finish
        Todolist_Update = 29003, // m_daily_activity_update_toc only
        Daily_Activity_State = 29004,
        Daily_Activity_Get_Award = 29005,
        Day_Login_State = 29006,
        Day_Login_Get_Gift = 29007,
        Lucky_Wheel_State = 29008,
        Lucky_Wheel_Turn = 29009,
        Lucky_Wheel_Get_Award = 29010,
        Rank_Activity_State = 29011,
        Rank_Activity_Get_Rank_Award = 29012,

        // growth_fund
        Growth_Fund_State = 30001,
        Growth_Fund_Get_Award = 30002,
        Growth_Fund_Buy = 30003,

        // login_award
        Login_Award_State = 31001,
        Login_Award_Get = 31002,

        // maze
        Maze_State = 32001,
        Maze_Roll = 32002,
        Maze_Battle = 32003,
        Maze_Battle_Result = 32004,
        Maze_Treasure_Open = 32005,
        Maze_Roll_Times_Buy = 32006,
        Maze_Fail_Times_Buy = 32007,
        Maze_Score_Award_Get = 32008,

        // account
        Account_Check = 33001,
        /// <summary>
        /// 33002 is the highest id, well below the ushort limit of 65535 that the 2-byte id field
        /// allows.
        /// </summary>
        Account_Auth = 33002,
    }
}
