/*
 * Drives the main scene's activity tray and activity screens through clicks and pushed server
 * messages, then checks the rendered screen text, the request counts in the server log and the
 * manager flags behind them. The constructor clears the login-award info and enters the main scene
 * until that info is filled again. It then waits half a second for the remaining start replies and
 * only afterwards looks up the tray, so each test starts from freshly received state. Dot and Row
 * read children of the tray's container, which a test first opens with a click.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The main screen's activity tray and its screens (day login, rank activities with the growth fund, login awards),
    // sign-in and the red dots, after entering the main scene of the host against the game server stand-in.
    [Collection("Engine")]
    public class ActivityTests : GameServerTest
    {
        /// <summary>
        /// Holds the activity open flags and the per-activity red-dot array that the tests read,
        /// and that one test clears by hand.
        /// </summary>
        readonly MyActivityManage activity = mySingleton<MyActivityManage>.Instance;
        /// <summary>
        /// Answers IsOn for each red-dot type; the asserts check it alongside the matching
        /// on-screen dot.
        /// </summary>
        readonly MyTrackPointManager points = mySingleton<MyTrackPointManager>.Instance;
        readonly control.ActivityController requests = mySingleton<MyNetManager>.Instance.activitycontroller;
        /// <summary>
        /// Assigned only at the end of the constructor, after the main scene has been entered.
        /// </summary>
        readonly UIExtraGroupButton tray;

        public ActivityTests() : base(realTime: true)
        {
            // Cleared first so that the Enter condition below becomes true only when a fresh
            // login-award reply has been handled, not from a value left by an earlier test.
            mySingleton<MySignManager>.Instance.LoginAwardInfo = null;
            Enter(() => mySingleton<MySignManager>.Instance.LoginAwardInfo != null);
            // A condition that never holds turns WaitUntil into a plain wait for its full timeout.
            PlayerLoop.WaitUntil(() => false, 0.5f);        // the other replies of the start arrive
            tray = UnityEngine.Object.FindObjectOfType<UIExtraGroupButton>();
        }

        // a button of the tray (awake once the tray has been opened) and its red dot
        GameObject Dot(string entry)
        {
            // Transform.Find also finds inactive children, so a test can read the dot's own
            // activeSelf whether it is lit or not.
            return tray.Container.Find(entry + "/Dot").gameObject;
        }

        // the shown buttons of the tray with their places
        string Row()
        {
            // Takes active children in container order as name:x, for example "UIExtraDayLogin:0
            // UIExtraRankActivity:100". Hidden buttons are left out, so one string comparison
            // checks both which buttons show and that they sit packed at 100-unit steps.
            return string.Join(" ", tray.Container.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name + ":" + t.localPosition.x));
        }

        [Fact]
        public void TheTrayShowsTheOpenActivitiesClosesUpWhenOneEndsAndClosesWhenAScreenOpensOnANewLayer()
        {
            // Before the click the tray is collapsed and only its toggle button is on screen.
            Assert.Contains("ButtonOff  [click] \"活动\"", Screen());
            Do("click UIExtraGroupButton/ButtonOff");
            // Opening the tray sends 29006 once; waiting for the day-login dot as well makes sure
            // the reply has been applied.
            Until(() => Count("send 29006") == 1 && Dot("UIExtraDayLogin").activeSelf);
            Assert.True(tray.IsShow);
            // Five open activities, each placed 100 units to the right of the previous one,
            // starting at x = 0.
            Until(() => Row() == "UIExtraDayLogin:0 UIExtraRankActivity:100 UIExtraLoginAwards:200 UIExtraLucky:300 UIExtraMaze:400");
            Assert.Contains("UIExtraMaze  [click] \"迷宫\"", Screen());

            // Day 8 falls outside the seven-day week, which ends the day-login activity.
            Push("m_day_login_state_toc", "{\"day\":8}");
            // The four remaining buttons close up: each moves left by 100, so rank activities now
            // sits at 0.
            Until(() => Row() == "UIExtraRankActivity:0 UIExtraLoginAwards:100 UIExtraLucky:200 UIExtraMaze:300");
            // Opening the maze board on Layer1 collapses the tray and removes the maze button from
            // the screen dump.
            Do("click UIExtraMaze");
            Assert.False(tray.IsShow);
            Assert.NotNull(PlayerLoop.Find("UIControl/Layer1/ui_CheckerBoard"));
            Assert.DoesNotContain("UIExtraMaze", Screen());
        }

        [Fact]
        public void DayLoginSelectsTodayGreysThePastHidesTheFutureClaimsADayAndPaysByTheChargeScreen()
        {
            UIDayLogin ui = Open<UIDayLogin>(UIConfig.ui_DayLogin);
            // The screen selects today's tab by itself. Tab index i is day i + 1 (tab 1 claims day
            // 2 below), so index 2 is day 3.
            Until(() => ui.TabBtn.SelectedIndex == 2);
            tk2dUIToggleButton[] tabs = ui.TabBtn.ToggleBtns;
            // Day 1 is past: its tab is disabled and its Off sprite is tinted away from white.
            Assert.False(tabs[0].enabled);
            Assert.NotEqual(Color.white, tabs[0].transform.FindChild("Off").GetComponent<tk2dSprite>().color);
            // Day 2 and today stay enabled, and every tab after today is hidden.
            Assert.True(tabs[1].enabled && tabs[2].enabled && tabs[2].gameObject.activeSelf);
            Assert.All(tabs.Skip(3), tab => Assert.False(tab.gameObject.activeSelf));
            string day = Screen("ui_DayLogin");
            // The gold text 30/60 and the bar agree: 30 / 60 = 0.50.
            Assert.Contains("Gold  \"30/60\"", day);
            Assert.Contains("ProBar  progress:0.50", day);
            Assert.Contains("PriceText1  \"600\"", day);
            Assert.Contains("PriceText2  \"60\"", day);
            Assert.Contains("PayText  \"前往充值\"", day);
            Assert.Contains("NativeTextMesh  \"剩余时间：", day);

            // Switching to day 2 turns the pay button into a claim button.
            Do("click toggleBtns[1]/Off");
            Assert.Contains("PayText  \"领取奖励\"", Screen("ui_DayLogin"));
            Do("click ui_DayLogin/PayBtn");
            // The award panel alone is not enough to wait for: the second 23001 request marks the
            // backpack being asked again after the claim.
            Until(() => Screen().Contains("ui_AwardPanel") && Count("recv 23001") == 2);
            Assert.Contains("recv 29007 m_day_login_get_gift_tos {\"day\":2}", ServerLog);
            string award = Screen("ui_AwardPanel");
            Assert.Contains("Icon  sprite:Item5002", award);
            Assert.Contains("Count  \"x10\"", award);
            Assert.Contains("Icon  sprite:Item6001", award);

            // Back on today's tab, the same button opens the charge screen instead of claiming.
            Do("click ui_AwardPanel/ButtonOk", "click toggleBtns[2]/Off", "click ui_DayLogin/PayBtn");
            Assert.NotNull(PlayerLoop.Find("ui_ChargeMain"));
        }

        [Fact]
        public void TheGoodsCarouselCentresTheClickedGoodsWithItsDescriptionAndASwipeTurnsIt()
        {
            UIDayLogin ui = Open<UIDayLogin>(UIConfig.ui_DayLogin);
            Until(() => ui.TabBtn.SelectedIndex == 2);
            // The extra second lets the carousel finish moving before positions are read.
            PlayerLoop.Wait(1f);
            // Picks the instantiated copy of the goods template whose goods type id matches,
            // skipping the template itself.
            Func<int, Transform> item = tid => ui.GoodsList.GetComponentsInChildren<UIDayLoginGoodsItem>()
                .First(i => i.name.StartsWith("Template(Clone)") && i.GoodsData.TypeId == tid).transform;
            // The centre slot is x = 200; goods 5001 starts there, with its description shown.
            Assert.Equal(200f, item(5001).localPosition.x);
            Assert.Contains("ShowGoodsDesc  \"使用后获得1000经验\"", Screen("GoodsList"));

            // Clicking goods 1002 moves it to the centre at (200, 0, 0) and enlarges it to scale
            // 1.5, with its name, description and icon shown.
            item(1002).GetComponent<UIDayLoginGoodsItem>().UIItem.Click();
            PlayerLoop.Wait(1f);
            Assert.Equal(new Vector3(200f, 0f, 0f), item(1002).localPosition);
            Assert.Equal(1.5f, item(1002).localScale.x);
            Assert.Contains("ShowGoodsName  \"龙牙剑\"", Screen("GoodsList"));
            Assert.Contains("ShowGoodsDesc  \"龙鳞套装的剑，攻击与暴击兼备\"", Screen("GoodsList"));
            Assert.Contains("GoodsOne/Icon  sprite:Item1002", Screen("GoodsList"));

            // The test treats an empty return as a handled swipe. A 100-unit swipe to the right
            // turns the carousel back by one, so 5001 returns to 200 and 1002 sits one slot to the
            // right at 300.
            Assert.Equal("", Program.Swipe("GoodsList/MySwipe/UIItem 100 0"));
            PlayerLoop.Wait(1f);
            Assert.Equal(200f, item(5001).localPosition.x);
            Assert.Equal(300f, item(1002).localPosition.x);
            Assert.Contains("ShowGoodsName  \"经验药水\"", Screen("GoodsList"));
        }

        [Fact]
        public void ADayLoginStateOffTheScreenSetsTheActivityAndItsRedDotAndADayOutsideTheWeekEndsIt()
        {
            Do("click UIExtraGroupButton/ButtonOff");
            // Opening the tray fetches the day-login state, which opens the activity and lights
            // its red dot in the manager, in the track points and on the tray button.
            Until(() => activity.OpenDayLogin && activity.PointDayLogin && Dot("UIExtraDayLogin").activeSelf);
            Assert.True(points.IsOn(TrackPointType.DayLogin) && points.IsOn(TrackPointType.DayLoginPoint));

            // With day 1 at state 2 and day 2 at state 0, the tray dot and the DayLoginPoint go
            // out.
            Push("m_day_login_state_toc", "{\"gift_state\":[{\"day\":1,\"state\":2},{\"day\":2,\"state\":0}]}");
            Until(() => !Dot("UIExtraDayLogin").activeSelf);
            Assert.False(points.IsOn(TrackPointType.DayLoginPoint));
            Push("m_day_login_state_toc", "{\"day\":8}");
            Until(() => !activity.OpenDayLogin);

            // With the screen open and a tab toggled on, day 0 also falls outside the week. The
            // screen closes itself and the notice reports the ended activity.
            Open<UIDayLogin>(UIConfig.ui_DayLogin);
            Until(() => Screen().Contains("toggle:on"));
            Push("m_day_login_state_toc", "{\"day\":0}");
            Until(() => PlayerLoop.Find("ui_DayLogin") == null);
            Assert.Equal("活动已结束", Tint);
        }

        [Fact]
        public void TheGrowthFundIsBoughtItsReachedRowsAreClaimedAndItsRedDotFollowsTheState()
        {
            Open<UIRankActivity>(UIConfig.ui_RankActivity);
            // The rank-activity hub sends 30001 once on opening; its fifth tab, index 4, is the
            // growth fund.
            Until(() => Count("send 30001") == 1);
            Do("click toggleBtns[4]/Off");
            // Item3 is the fourth row, so the wait ensures the list has been built that far before
            // it is read.
            Until(() => Screen("GrowthFund").Contains("Item3"));
            string fund = Screen("GrowthFund");
            // Before purchase, row 0 shows the pass icon, the buy button is offered and no row can
            // be claimed.
            Assert.Contains("Item0/Icon  sprite:growth_fund_pass", fund);
            Assert.Contains("Desc  \"战队等级达到10级\"", fund);
            Assert.Contains("Goods/Count  \"800\"", fund);
            Assert.Contains("BuyText  \"立即购买\"", fund);
            Assert.DoesNotContain("AwardBtn", fund);

            Do("click GrowthFund/BuyBtn");
            // After buying, row 0 shows the finished icon and the buy button is gone. Only reached
            // rows get a claim button: Item1 does and Item2 does not.
            Until(() => Screen("GrowthFund").Contains("Item1/AwardBtn"));
            fund = Screen("GrowthFund");
            Assert.Contains("Item0/Icon  sprite:growth_fund_finash", fund);
            Assert.DoesNotContain("BuyBtn", fund);
            Assert.DoesNotContain("Item2/AwardBtn", fund);
            // Claiming Item1 sends award id 2, which is the row index plus one. The wait ends once
            // the third 30001 request has gone out.
            Do("click GrowthFund/Grid/Item1/AwardBtn");
            Until(() => Count("send 30001") == 3);
            Assert.Contains("recv 30002 m_growth_fund_get_award_tos {\"award_id\":2}", ServerLog);

            Do("click ui_RankActivity/CloseBtn");
            // First charge is marked awarded and points 0 to 2 are cleared, leaving the growth
            // fund's point (index 3) as the one being tested behind the Activity track point.
            mySingleton<MyChargeManager>.Instance.FirstChargeState = MyChargeManager.FirstChargeStateDef.awarded;
            for (int i = 0; i < 3; i++)
                activity.ActivityPoint[i] = false;
            // Bought (state 3) at level 5 with award 1 already got, award 2 is still open and
            // lights point 3. Once got_list holds both awards, the point and Activity go out.
            Push("m_growth_fund_state_toc", "{\"state\":{\"state\":3,\"got_list\":[1],\"buy_level\":5}}");
            Until(() => activity.ActivityPoint[3]);
            Assert.True(points.IsOn(TrackPointType.Activity));
            Push("m_growth_fund_state_toc", "{\"state\":{\"state\":3,\"got_list\":[1,2],\"buy_level\":5}}");
            Until(() => !activity.ActivityPoint[3]);
            Assert.False(points.IsOn(TrackPointType.Activity));
        }

        [Fact]
        public void RankActivitiesShowTheirStatesRanksAndRowsTheClaimableRowClaimsAndAFailingStateHidesTheTabs()
        {
            UIRankActivity hub = Open<UIRankActivity>(UIConfig.ui_RankActivity);
            // Waits until 29011 has been sent three times and the Activity red dot is lit.
            Until(() => Count("send 29011") == 3 && points.IsOn(TrackPointType.Activity));
            // Only point 0 is lit, both in the manager and on the hub, and tab 2 is disabled.
            Assert.True(activity.ActivityPoint[0] && hub.Point[0].gameObject.activeSelf);
            Assert.False(hub.Point[1].gameObject.activeSelf || hub.Point[2].gameObject.activeSelf);
            Assert.False(hub.TabBtn.ToggleBtns[2].enabled);
            Assert.Contains("First/ButtonLabel", Screen("ui_RankActivity"));

            // Tab 3 shows rank 5 under the hero ranking title.
            Do("click toggleBtns[3]/Off");
            Assert.Contains("MyRank  \"第5名\"", Screen("ui_RankActivity/Obj"));
            Assert.Contains("Title  sprite:rank_activity_hero", Screen("ui_RankActivity/Obj"));
            // Tab 1 is the level ranking at rank 2: row 0 carries the first-place icon and row 3
            // covers ranks 4 to 10.
            Do("click toggleBtns[1]/Off");
            string rank = Screen("ui_RankActivity/Obj");
            Assert.Contains("MyRank  \"第2名\"", rank);
            Assert.Contains("Lable  \"我的等级排名\"", rank);
            Assert.Contains("Timer/NativeTextMesh  \"活动剩余时间：", rank);
            Assert.Contains("Item0/RankIcon  sprite:arena_1st", rank);
            Assert.Contains("Item3/RankText  \"4-10\"", rank);
            // Splitting on AwardBtn and skipping the first piece leaves one piece per occurrence,
            // so Single asserts that exactly one claim button exists.
            Assert.Single(rank.Split("AwardBtn").Skip(1));
            Assert.Contains("Item1/AwardBtn", rank);

            // Claiming row 1 sends award id 2. The states are asked again, taking the 29011 sends
            // from three to six, and the panel shows 300 of item 1003.
            Do("click Grid/Item1/AwardBtn");
            Until(() => Screen().Contains("ui_AwardPanel") && Count("send 29011") == 6);
            Assert.Contains("recv 29012 m_rank_activity_get_rank_award_tos {\"award_id\":2}", ServerLog);
            Assert.Contains("Count  \"x300\"", Screen("ui_AwardPanel"));
            Assert.Contains("Icon  sprite:Item1003", Screen("ui_AwardPanel"));
            Assert.Equal(1, hub.TabBtn.SelectedIndex);              // the viewed tab stays

            // A state reply with result 2 hides every tab after the first and leaves none of the
            // first three activity points lit.
            Push("m_rank_activity_state_toc", "{\"result\":2}");
            Until(() => !hub.TabBtn.ToggleBtns[1].gameObject.activeSelf);
            Assert.All(hub.TabBtn.ToggleBtns.Skip(1), tab => Assert.False(tab.gameObject.activeSelf));
            Assert.DoesNotContain(true, activity.ActivityPoint.Take(3));
        }

        [Fact]
        public void LoginAwardsClaimAReachedDayAndTheRedDotGoesOut()
        {
            // The login-award state, 31001, arrives while entering, so its track point and tray
            // dot are already lit before any screen opens.
            Assert.Contains("recv 31001", ServerLog);
            Assert.True(points.IsOn(TrackPointType.LoginAward));
            Do("click UIExtraGroupButton/ButtonOff");
            Assert.True(Dot("UIExtraLoginAwards").activeSelf);
            Do("click UIExtraLoginAwards");
            // Opening the screen asks for the state again, which is the second 31001 send.
            Until(() => Count("send 31001") == 2);
            string rows = Screen("ui_LoginAwards/Grid");
            // Day 1 has been claimed, day 2 can be claimed and day 3 is neither: it has no button
            // and no claimed label.
            Assert.Contains("Item0/Desc  \"第1天 经验药水x1\"", rows);
            Assert.Contains("Item0/Got  \"已领取\"", rows);
            Assert.Contains("Item1/AwardBtn", rows);
            Assert.Contains("Item2/Desc  \"第3天 经验药水x2 木宝箱x1\"", rows);
            Assert.DoesNotContain("Item2/AwardBtn", rows);
            Assert.DoesNotContain("Item2/Got", rows);

            // Claiming day 2 sends day 2 and marks its row claimed. With nothing else to claim,
            // both the track point and the tray dot go out.
            Do("click Grid/Item1/AwardBtn");
            Until(() => Screen().Contains("ui_AwardPanel"));
            Assert.Contains("recv 31002 m_login_award_get_tos {\"day\":2}", ServerLog);
            Assert.Contains("Icon  sprite:Item5002", Screen("ui_AwardPanel"));
            Assert.Contains("Item1/Got  \"已领取\"", Screen("ui_LoginAwards/Grid"));
            Assert.False(points.IsOn(TrackPointType.LoginAward));
            Assert.False(Dot("UIExtraLoginAwards").activeSelf);
        }

        [Fact]
        public void SignInTakesTodayAndATreasureAndItsRedDotFollowsTheSignedDays()
        {
            MySignManager sign = mySingleton<MySignManager>.Instance;
            Assert.Contains("recv 18021", ServerLog);
            // Today's day of the month is taken from server time. A signed-day list holding it
            // puts the Sign dot out, and an empty list lights it again.
            int today = GameUtility.GetDateTime(ServerTime.Time).Day;
            Push("m_player_sign_state_toc", "{\"sign_state\":{\"sign_days\":[" + today + "]}}");
            Until(() => !points.IsOn(TrackPointType.Sign));
            Push("m_player_sign_state_toc", "{\"sign_state\":{\"sign_days\":[]}}");
            Until(() => points.IsOn(TrackPointType.Sign));

            // Signing today is done once the reply's list holds two days.
            mySingleton<MyNetManager>.Instance.playerController.SignClick();
            Until(() => sign.SignInfo.sign_days.Count == 2);
            // Waiting on the gold total confirms that the treasure reply was applied; the request
            // carries treasure id 2.
            mySingleton<MyNetManager>.Instance.playerController.GetSignTreasure(2);
            Until(() => mySingleton<PlayerInfo>.Instance.gold == 5200);
            Assert.Contains("{\"treasure_id\":2}", ServerLog);
        }

        [Fact]
        public void AFailingClaimOrPurchaseShowsItsServerNotice()
        {
            // All five reply types carry result 9, and each shows it as the same notice.
            foreach (string toc in new[] { "m_day_login_get_gift_toc", "m_growth_fund_buy_toc", "m_growth_fund_get_award_toc",
                "m_rank_activity_get_rank_award_toc", "m_login_award_get_toc" })
            {
                // The notice is cleared before each push so that every pass waits for its own
                // reply's notice.
                MyUIManager.Instance.UI_TextTint.Text.text = "";
                Push(toc, "{\"result\":9}");
                Until(() => Tint == "已经领取过了");
            }
            // A failed login-award claim leaves its red dot lit.
            Assert.True(points.IsOn(TrackPointType.LoginAward));
        }
    }
}
