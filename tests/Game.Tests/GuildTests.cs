using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The guild screens against the game server stand-in (its guild templates), driven as a player does.
    [Collection("Engine")]
    public class GuildTests : GameServerTest
    {
        /// <summary>
        /// master_id 10001 matches the player id set in the constructor, so by default the player
        /// is this guild's master.
        /// </summary>
        const string Guild = "{\"guild_id\":1001,\"guild_name\":\"星辰公会\",\"icon\":1,\"notice\":\"欢迎\",\"member_num\":3,\"member_max\":20,\"master_id\":10001,\"level_limit\":10}";

        readonly MyGuildManage guild = MyGuildManage.Instance;

        public GuildTests() : base(strict: true)
        {
            Connect();
            // The manager is a singleton shared by all tests, so every flag and text it keeps is
            // reset before each test.
            guild.CreateGuildData = new GuildCreateData();
            guild.Initialize();
            guild.MyGuildInfo = new proto.t_guild_info();
            guild.IsPoint = guild.IsSignPoint = guild.IsInit = guild.IsSign = false;
            guild.SearchText = null;
            player.id = 10001;
            player.gold = 5000;
        }

        /// <summary>
        /// This hides the base Screen(path) with a property that reads the whole screen, as a
        /// shorthand within this class.
        /// </summary>
        static new string Screen { get { return PlayerLoop.Screen(); } }

        void OpenMyGuild()
        {
            Open(UIConfig.ui_GuildMine);
            // A member name appears only once the member list has been answered.
            Until(() => Screen.Contains("夜影"));
        }

        // entering the game asks for my guild (none from the stand-in); then the server tells I have one
        void EnterGuild(string info = Guild)
        {
            MyNetManager.Instance.guildController.getGuildInfo();
            UntilServer("send 22001");
            Push("m_guild_info_toc", "{\"guild_info\":[" + info + "]}");
            Until(() => guild.IsGuild && !guild.IsInit && !guild.IsSign);
        }

        [Fact]
        public void TheListShowsTheGuilds()
        {
            Open(UIConfig.ui_Guild);
            Until(() => Screen.Contains("龙之谷"));

            string row = PlayerLoop.Screen("ui_Guild/GuildContent/GuildList/Item0");
            Assert.Contains("sprite:guild_icon_2", row);
            Assert.Contains("\"成员：15/20\"", row);
            Assert.Contains("\"公告：每日签到，一起养守护兽\"", row);
            Assert.Contains("风暴要塞", Screen);
            Assert.Contains("\"输入公会名称搜索\"", Screen);
        }

        [Fact]
        public void SearchThroughTheTextPopupShowsTheMatches()
        {
            Open(UIConfig.ui_Guild);
            Until(() => Screen.Contains("龙之谷"));

            Do("click ui_Guild/SearchTextBtn");
            Assert.Contains("\"公会名称\"", PlayerLoop.Screen("ui_GuildChangeText"));
            Do("type ui_GuildChangeText/TextInput 风暴");
            // The OK button turns on only when the keyboard's text reached the pop-up.
            Assert.Contains("toggle:on", PlayerLoop.Screen("ui_GuildChangeText/ButtonOK"));      // the keyboard's text was told
            Do("click ui_GuildChangeText/ButtonOK");
            Assert.Null(PlayerLoop.Find("ui_GuildChangeText"));
            // The chosen text is copied back to the list's search field. The search runs only on
            // the search button.
            Assert.Contains("\"风暴\"", PlayerLoop.Screen("ui_Guild/SearchInput"));

            Do("click ui_Guild/SearchBtn");
            UntilServer("send 22015");
            Assert.Contains("recv 22015 m_guild_search_tos {\"search_str\":\"风暴\"}", ServerLog);
            Assert.Contains("风暴要塞", Screen);
            Assert.DoesNotContain("龙之谷", Screen);
        }

        [Fact]
        public void JoinSendsTheRequestOrOpensMyGuildWhenAcceptedAtOnce()
        {
            Open(UIConfig.ui_Guild);
            Until(() => Screen.Contains("龙之谷"));

            Do("click ui_Guild/GuildContent/GuildList/Item1/JoinBtn");
            UntilServer("send 22003");
            Assert.Contains("recv 22003 m_guild_apply_tos {\"guild_id\":1003}", ServerLog);
            Assert.Equal("申请已发送，请等待会长审核", Tint);

            // Result 3 with a guild means the application was accepted at once, so my guild opens
            // instead of the list.
            Push("m_guild_apply_toc", "{\"result\":3,\"guild_info\":[" + Guild + "]}");
            Until(() => PlayerLoop.Find("ui_GuildMine") != null);
            Assert.True(guild.IsGuild);
            Assert.Contains("\"星辰公会\"", Screen);
        }

        [Fact]
        public void CreateChecksTheTextsAsksForTheCostAndOpensMyGuild()
        {
            Open(UIConfig.ui_GuildCreate);
            Assert.Contains("sprite:guild_icon_1", Screen);
            Assert.Contains("\"创建公会需要消耗500钻石\"", Screen);

            // The name is checked first, then the notice. The cost is confirmed only when both are
            // filled.
            Do("click ui_GuildCreate/Create_Btn");
            Assert.Equal("公会名称不能为空", Tint);
            Do("click ui_GuildCreate/NameInput", "type ui_GuildChangeText/TextInput 铁血", "click ui_GuildChangeText/ButtonOK");
            Assert.Contains("\"铁血\"", Screen);
            Do("click ui_GuildCreate/Create_Btn");
            Assert.Equal("请输入公会公告", Tint);
            Do("click ui_GuildCreate/NoticeInput", "type ui_GuildChangeText/TextInput 一起冲", "click ui_GuildChangeText/ButtonOK");

            // the icon chooser
            Do("click ui_GuildCreate/HeadBtn");
            Assert.Contains("sprite:guild_icon_8", PlayerLoop.Screen("ui_ChangeGuildIcon"));
            // The chooser is zero-based, so Item2 is icon 3.
            Do("click ui_ChangeGuildIcon/GuildIcon/Item2");
            Assert.Contains("sprite:guild_icon_3", PlayerLoop.Screen("ui_GuildCreate/HeadBtn"));

            Do("click ui_GuildCreate/Create_Btn");
            Assert.Contains("\"确定花费500钻石创建公会吗？\"", Screen);
            Do("click ui_MessageBox/ButtonOk");
            UntilServer("send 22002");
            Assert.Contains("recv 22002 m_guild_create_tos {\"guild_name\":\"铁血\",\"icon\":3,\"notice\":\"一起冲\"}", ServerLog);
            Until(() => PlayerLoop.Find("ui_GuildMine") != null);
            // The 500 cost is taken from 5000.
            Assert.Equal(4500, PlayerInfo.Instance.gold);
            Assert.False(guild.IsCreate);
            // The spending is also reported through the DCCoin log line, with the reason and what
            // is left.
            Assert.Contains("DCCoin.lost reason=创建公会 type=gold lost=500 left=4500", errors.ToString());
        }

        [Fact]
        public void MyGuildShowsInfoAndMembersAndTheMastersTipKicksOrHandsOver()
        {
            EnterGuild();
            // Entering a guild sets both red points from the guild info.
            Assert.True(guild.IsPoint);         // applications wait
            Assert.True(guild.IsSignPoint);     // not signed today
            OpenMyGuild();
            Assert.Contains("\"星辰公会\"", Screen);
            Assert.Contains("\"成员：3/20\"", Screen);
            Assert.Contains("\"公告：欢迎\"", Screen);
            Assert.Contains("\"会长\"", PlayerLoop.Screen("ui_GuildMine/MemberList/Item0"));
            Assert.Contains("\"Lv.15  疾风\"", PlayerLoop.Screen("ui_GuildMine/MemberList/Item1"));
            Assert.Contains("sprite:red_point", PlayerLoop.Screen("ui_GuildMine/ManageBtn"));
            Assert.Contains("sprite:red_point", PlayerLoop.Screen("ui_GuildMine/SignBtn"));
            // The master gets no leave button.
            Assert.Null(PlayerLoop.Find("ui_GuildMine/LeaveBtn"));

            // Clicking my own row opens no tip.
            Do("click ui_GuildMine/MemberList/Item0");      // myself: no tip
            Assert.Null(PlayerLoop.Find("ui_GuildMine/Tip"));
            Do("click ui_GuildMine/MemberList/Item1", "click ui_GuildMine/Tip/KickBtn");
            Assert.Contains("\"确定将疾风踢出公会吗？\"", Screen);
            Do("click ui_MessageBox/ButtonOk");
            UntilServer("send 22008");
            Assert.Contains("recv 22008 m_guild_kick_tos {\"player_id\":20003}", ServerLog);
            Assert.DoesNotContain("疾风", Screen);
            // A kick removes the row and lowers the count from 3 to 2.
            Assert.Contains("\"成员：2/20\"", Screen);

            Do("click ui_GuildMine/MemberList/Item1", "click ui_GuildMine/Tip/ConvertBtn");
            Assert.Contains("\"确定将会长转让给夜影吗？\"", Screen);
            Do("click ui_MessageBox/ButtonOk");
            UntilServer("send 22022");
            Assert.Contains("recv 22022 m_guild_change_master_tos {\"player_id\":20004}", ServerLog);
            // After handing over, the player is a plain member: leave shows and management goes.
            Assert.NotNull(PlayerLoop.Find("ui_GuildMine/LeaveBtn"));
            Assert.Null(PlayerLoop.Find("ui_GuildMine/ManageBtn"));
        }

        [Fact]
        public void MyMessageAndTheNoticeChangeThroughTheTextPopup()
        {
            EnterGuild();
            OpenMyGuild();

            Do("click ui_GuildMine/MsgBtn");
            Assert.Contains("\"大家加油\"", PlayerLoop.Screen("ui_GuildChangeText"));
            Do("type ui_GuildChangeText/TextInput 今晚见", "click ui_GuildChangeText/ButtonOK");
            UntilServer("send 22021");
            Assert.Contains("recv 22021 m_guild_change_player_msg_tos {\"msg\":\"今晚见\"}", ServerLog);
            // The row shows the message from the server's reply, not the typed one.
            Assert.Contains("\"今晚一起打守护兽\"", PlayerLoop.Screen("ui_GuildMine/MemberList/Item0"));

            Do("click ui_GuildMine/NoticeBtn");
            Assert.Contains("\"公会公告\"", PlayerLoop.Screen("ui_GuildChangeText"));
            Do("type ui_GuildChangeText/TextInput 好好学习", "click ui_GuildChangeText/ButtonOK");
            UntilServer("send 22013");
            Assert.Contains("recv 22013 m_guild_change_notice_tos {\"notice\":\"好好学习\"}", ServerLog);
            // The notice likewise comes from the reply.
            Assert.Contains("\"公告：本周六晚八点公会活动，准时参加！\"", Screen);
        }

        [Fact]
        public void TheMasterDisbandsAndAMemberLeaves()
        {
            EnterGuild();
            OpenMyGuild();
            Do("click ui_GuildMine/DisbandBtn");
            Assert.Contains("\"确定解散公会吗？解散后无法恢复\"", Screen);
            Do("click ui_MessageBox/ButtonOk");
            UntilServer("send 22010");
            Until(() => PlayerLoop.Find("ui_GuildMine") == null);
            Assert.False(guild.IsGuild);

            // Another master id makes the player a plain member, so disband is hidden and leave is
            // shown.
            EnterGuild(Guild.Replace("10001", "20003"));
            OpenMyGuild();
            Assert.Null(PlayerLoop.Find("ui_GuildMine/DisbandBtn"));
            Do("click ui_GuildMine/LeaveBtn", "click ui_MessageBox/ButtonOk");
            UntilServer("send 22012");
            Until(() => PlayerLoop.Find("ui_GuildMine") == null);
            Assert.False(guild.IsGuild);
        }

        [Fact]
        public void ManagementAnswersApplicationsShowsEventsAndChangesAutoAcceptAndLevelLimit()
        {
            EnterGuild();
            OpenMyGuild();
            Do("click ui_GuildMine/ManageBtn");
            Until(() => Screen.Contains("影刃") && Screen.Contains("疾风加入了公会"));
            Assert.Contains("\"Lv.12  影刃\"", Screen);
            // Opening management clears the applications' red point.
            Assert.False(guild.IsPoint);
            Assert.Contains("\"申请等级限制：10\"", Screen);
            Assert.Contains("toggle:off", PlayerLoop.Screen("ui_GuildManage/AutoDeal"));

            Do("click ui_GuildManage/ApplyList/Item0/AgreeBtn");
            UntilServer("send 22006");
            Do("click ui_GuildManage/ApplyList/Item1/RefuseBtn");
            // Agree sends type 0 and refuse sends type 1. Waiting on the second request ensures
            // both are logged.
            Until(() => ServerLog.Contains("{\"type\":1,\"player_id\":20002}"));
            Assert.Contains("recv 22006 m_guild_deal_apply_tos {\"type\":0,\"player_id\":20001}", ServerLog);

            Do("click ui_GuildManage/AutoDeal");
            UntilServer("send 22018");
            Assert.Contains("recv 22018 m_guild_change_auto_deal_tos {\"auto_deal\":1}", ServerLog);
            Assert.Contains("toggle:on", PlayerLoop.Screen("ui_GuildManage/AutoDeal"));

            Do("click ui_GuildManage/LevelLimitBtn", "type ui_GuildChangeText/TextInput ab", "click ui_GuildChangeText/ButtonOK");
            // Non-numeric text is neither sent nor closes the pop-up.
            Assert.Equal("请输入数字", Tint);                       // not a number: not sent, the pop-up stays
            Do("type ui_GuildChangeText/TextInput 25", "click ui_GuildChangeText/ButtonOK");
            UntilServer("send 22019");
            Assert.Contains("recv 22019 m_guild_change_level_limit_tos {\"level_limit\":25}", ServerLog);
            // The limit shown is the reply's, not the 25 typed.
            Assert.Contains("\"申请等级限制：20\"", Screen);
        }

        [Fact]
        public void SignInShowsTheStateAndAppliesThePlayersChange()
        {
            EnterGuild();
            OpenMyGuild();
            Do("click ui_GuildMine/SignBtn");
            Until(() => Screen.Contains("今日尚未签到"));

            Do("click ui_GuildSign/SignBtn");
            Until(() => Screen.Contains("今日已签到"));
            Assert.Null(PlayerLoop.Find("ui_GuildSign/SignBtn"));
            // The coins come from the player change in the reply.
            Assert.Equal(600, PlayerInfo.Instance.coin);
            Assert.False(guild.IsSignPoint);
            Do("click ui_GuildSign/CloseBtn");
            // Closing the sign window clears my guild's sign red point.
            Assert.Null(PlayerLoop.Find("ui_GuildMine/SignBtn/SignPoint"));
        }

        [Fact]
        public void ServerPushesUpdateTheScreensAndTheManager()
        {
            EnterGuild();
            // Cleared so that only the pushed application can set it.
            guild.IsPoint = false;
            OpenMyGuild();
            Assert.Null(PlayerLoop.Find("ui_GuildMine/ManageBtn/ManagePoint"));
            Push("m_guild_has_apply_toc", "{}");                 // a new application
            Until(() => PlayerLoop.Find("ui_GuildMine/ManageBtn/ManagePoint") != null);
            Assert.True(guild.IsPoint);

            Push("m_guild_be_kick_toc", "{}");
            Until(() => PlayerLoop.Find("ui_GuildMine") == null);
            Assert.Equal("你已被请出公会", Tint);
            Assert.False(guild.IsGuild);

            EnterGuild();
            // The disband push is handled even with my guild closed.
            Push("m_guild_be_disband_toc", "{}");                // with my guild closed
            Until(() => !guild.IsGuild);
            Assert.Equal("你所在的公会已解散", Tint);

            Open(UIConfig.ui_Guild);
            Until(() => Screen.Contains("龙之谷"));
            // The accepted-application push makes the client ask for its guild again. Counting the
            // requests before it shows that a new one was sent.
            int asked = ServerLog.Split("recv 22001").Length;
            Push("m_guild_apply_succ_toc", "{\"guild_id\":1002,\"guild_name\":\"龙之谷\"}");
            Until(() => ServerLog.Split("recv 22001").Length > asked);
            Assert.Equal("你的申请已通过，已加入公会：龙之谷", Tint);
            Assert.Null(PlayerLoop.Find("ui_Guild"));
        }

        [Fact]
        public void RepliesReachTheirScreenUnderAnotherAndChangeNothingWithItClosed()
        {
            EnterGuild();
            // These replies have no screen open to take them, so none may change the guild state.
            foreach (string toc in new[] { "m_guild_apply_toc", "m_guild_apply_list_toc", "m_guild_deal_apply_toc", "m_guild_event_list_toc",
                "m_guild_change_auto_deal_toc", "m_guild_change_player_msg_toc", "m_guild_create_toc", "m_guild_leave_toc", "m_guild_change_master_toc" })
                Push(toc, "{}");
            Assert.True(guild.IsGuild);

            Open(UIConfig.ui_GuildSign);
            UntilServer("send 22023");
            // The sign reply must still reach the sign window while another screen is on top.
            Open(UIConfig.ui_GuildCreate);                      // over the sign window
            Push("m_guild_sign_state_toc", "{\"sign_state\":1}");
            Until(() => !guild.IsSignPoint);
        }

        [Fact]
        public void AFailingResultShowsItsServerNotice()
        {
            UIBase list = Open(UIConfig.ui_Guild);
            Until(() => Screen.Contains("龙之谷"));
            Push("m_guild_apply_toc", "{\"result\":6}");
            Until(() => Tint == "次数已用完");
            list.Close();
            Open(UIConfig.ui_GuildCreate);
            Push("m_guild_create_toc", "{\"result\":4}");
            Until(() => Tint == "钻石不足");
            Assert.NotNull(PlayerLoop.Find("ui_GuildCreate"));
            Assert.False(guild.IsGuild);

            EnterGuild();
            OpenMyGuild();
            Push("m_guild_kick_toc", "{\"result\":2}");              // answered by my guild
            Until(() => Tint == "操作失败");
            // The manager answers this failure with my guild open.
            Push("m_guild_change_notice_toc", "{\"result\":4}");     // answered by the manager
            Until(() => Tint == "钻石不足");
            // A failed notice change keeps the old notice.
            Assert.Equal("欢迎", guild.MyGuildInfo.notice);
            Push("m_guild_disband_toc", "{\"result\":5}");
            Until(() => Tint == "等级不足");
            Assert.True(guild.IsGuild);
        }
    }
}
