/*
 * Checks the charge screen's tabs and award rows, VIP rights and daily gift, the first-charge
 * flow, billed purchases and the shops, including the mystery shop. The tests drive the game's
 * managers and screens and read the server's log of received requests. The constructor resets the
 * first-charge fields and the VIP level so that entering the game waits for fresh server replies.
 * Pushed replies exercise failure and timed paths, and Until waits for each asynchronous effect.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The charge screen, VIP, first charge and the store purchase, after entering the main scene of the host
    // against the game server stand-in on a free loopback port.
    [Collection("Engine")]
    public class ChargeTests : GameServerTest
    {
        /// <summary>
        /// Full path of the opened charge window, used as the prefix of most screen queries below.
        /// </summary>
        const string Charge = "UIRoot/UIControl/Layer0/ui_ChargeMain/";
        readonly MyChargeManager charge = mySingleton<MyChargeManager>.Instance;
        readonly control.PlayerController requests = mySingleton<MyNetManager>.Instance.playerController;

        public ChargeTests()
        {
            // Clearing these fields means the condition passed to Enter can only hold once the
            // server's replies have set them again.
            charge.FirstChargeState = MyChargeManager.FirstChargeStateDef.undefined;
            charge.FirstChargeClicked = false;
            player.vip_level = 0;
            Enter(() => player.vip_level == 2 && charge.FirstChargeState >= 0);
            PlayerLoop.WaitUntil(() => false, 0.5f);        // the other replies of the start arrive
        }

        void Click(string path)
        {
            Do("click " + path);
        }

        /// <summary>
        /// Reads one row of the accumulated-award sub-tab, SubTabs[2].
        /// </summary>
        static string Row(int i)
        {
            return PlayerLoop.Screen(Charge + "SubTabs[2]/Content/Item" + i);
        }

        /// <summary>
        /// Waits until award 2 appears in the loaded charge state before opening, so the rows are
        /// drawn from the reply.
        /// </summary>
        void OpenCharge()
        {
            requests.GetChargeState();
            Until(() => charge.GetChargeState() != null && charge.GetChargeState().acc_awards.Contains(2));
            Open(UIConfig.ui_ChargeMain);
        }

        [Fact]
        public void ChargeScreenSwitchesTabsAndTakesAnAvailableAccumulatedAwardByItsId()
        {
            OpenCharge();
            Assert.NotNull(PlayerLoop.Find(Charge + "SubTabs[0]/Content/Item1"));

            Click(Charge + "TabButton/toggleBtns[1]/uiItem");      // no VIP tab: back to the accumulated one
            Assert.Null(PlayerLoop.Find(Charge + "SubTabs[0]"));
            Assert.Contains("toggle:on", PlayerLoop.Screen(Charge + "TabButton/toggleBtns[2]"));
            // The three rows show three different states, and only row 0 has a claim button.
            Assert.Contains("\"累充50元\"", Row(0));
            Assert.Contains("\"领取\"", Row(0));
            Assert.Contains("\"未达成\"", Row(1));
            Assert.Contains("\"已领取\"", Row(2));
            Assert.DoesNotContain("ButtonGet", Row(1) + Row(2));
            // Track points 2 and 3 both exist before the claim.
            Assert.NotNull(PlayerLoop.Find(Charge + "TrackPoints[2]"));
            Assert.NotNull(PlayerLoop.Find(Charge + "TrackPoints[3]"));

            // The claim sends the award's id, 2, not its row index 0. After the reply that award
            // is drawn in row 2, track point 2 disappears and track point 3 stays.
            Click(Charge + "SubTabs[2]/Content/Item0/ButtonGet");
            Until(() => Row(2).Contains("累充50元"));
            Assert.Contains("recv 18014 m_player_charge_acc_award_tos {\"id\":2}", ServerLog);
            Assert.Contains("\"已领取\"", Row(2));
            Assert.Null(PlayerLoop.Find(Charge + "TrackPoints[2]"));
            Assert.NotNull(PlayerLoop.Find(Charge + "TrackPoints[3]"));

            // After switching back to tab 0, Find no longer returns the accumulated sub-tab.
            Click(Charge + "TabButton/toggleBtns[0]/uiItem");
            Assert.Null(PlayerLoop.Find(Charge + "SubTabs[2]"));
            Assert.NotNull(PlayerLoop.Find(Charge + "SubTabs[0]/Content/Item0"));
        }

        [Fact]
        public void AFailingAwardShowsItsNoticeAndTheRowStaysAvailable()
        {
            OpenCharge();
            Click(Charge + "TabButton/toggleBtns[2]/uiItem");
            // A reply with result 3 shows its notice and leaves both the row and the availability
            // check unchanged.
            server.Execute("push m_player_charge_acc_award_toc {\"result\":3,\"id\":2}");
            Until(() => PlayerLoop.Screen().Contains("金币不足"));
            Assert.Contains("\"领取\"", Row(0));
            Assert.True(charge.DetectAccAvail());
        }

        [Fact]
        public void VipRightsBelongToTheLowestLevelHavingThemAndTheDailyGiftIsTaken()
        {
            // Each lookup gives the VIP config found for the right from the given level, or null
            // for an unknown right.
            Assert.Equal(2, charge.GetVipConfigForFunc("stren_one_action", 1).level);
            Assert.Equal(3, charge.GetVipConfigForFunc("reset_arena_cd_times", 1).level);
            Assert.Null(charge.GetVipConfigForFunc("reset_arena_cd_times", 2));
            Assert.Null(charge.GetVipConfigForFunc("no_such_right", 1));
            // With VIP 2 from the constructor the daily gift is detectable.
            Assert.True(charge.DetectVipGift());
            List<TrackPointType> detected = new List<TrackPointType>();
            // Collects the red-dot types reported while the gift request completes, so the wait
            // can require VipGift among them.
            mySingleton<MyTrackPointManager>.Instance.OnTrackDetect += detected.Add;

            requests.GetVipGift();
            Until(() => mySingleton<PlayerInfo>.Instance.last_vip_gift_time == 1700000000 && detected.Contains(TrackPointType.VipGift));
            mySingleton<MyTrackPointManager>.Instance.OnTrackDetect -= detected.Add;
            // With the last gift time set to now the gift no longer counts, and VIP 0 keeps it off
            // as well.
            mySingleton<PlayerInfo>.Instance.last_vip_gift_time = ServerTime.Time;
            Assert.False(charge.DetectVipGift());
            mySingleton<PlayerInfo>.Instance.vip_level = 0;
            Assert.False(charge.DetectVipGift());
        }

        [Fact]
        public void FirstChargeStateIsAskedAtStartAndItsGiftIsTakenOncePaid()
        {
            // The start-up state request left the state unavail, and both red-dot checks report
            // it.
            Assert.Equal(MyChargeManager.FirstChargeStateDef.unavail, charge.FirstChargeState);
            Assert.Contains("recv 18016", ServerLog);
            Assert.True(charge.DetectFirstCharge());
            Assert.True(charge.DetectFirstChargeButton());
            // Instantiates the first-charge tab from resources and shows it directly; one frame
            // later its texts can be read.
            GameObject tab = UnityEngine.Object.Instantiate(Resources.Load("UI/UICharge_First")) as GameObject;
            tab.GetComponent<UICharge_First>().Show();
            PlayerLoop.Frame();
            Assert.Contains("\"首次充值任意金额，即可领取200钻石及首充礼包\\n强化石 x1\"", PlayerLoop.Screen(tab.name));
            Assert.Contains("\"前往充值\"", PlayerLoop.Screen(tab.name));
            Assert.False(charge.DetectFirstCharge());        // seen

            // While unpaid the button opens the charge screen; pushing state 1 turns it into a
            // claim button.
            Click(tab.name + "/Button");
            Assert.NotNull(PlayerLoop.Find(Charge + "SubTabs[0]"));
            server.Execute("push m_player_charge_first_state_toc {\"state\":1}");
            Until(() => PlayerLoop.Screen(tab.name).Contains("\"领取\""));
            Assert.True(charge.DetectFirstCharge());
            // Claiming sends 18017, removes the button, and leaves neither check reporting.
            Click(tab.name + "/Button");
            Until(() => PlayerLoop.Screen(tab.name).Contains("\"已领取\""));
            Assert.Contains("recv 18017", ServerLog);
            Assert.Null(PlayerLoop.Find(tab.name + "/Button"));
            Assert.False(charge.DetectFirstCharge() || charge.DetectFirstChargeButton());
        }

        [Fact]
        public void AnUndefinedFirstChargeStateShowsNoDotAndIsAskedAgain()
        {
            // With the state undefined both checks return false and one more state request is
            // sent, bringing the state back to unavail.
            charge.FirstChargeState = MyChargeManager.FirstChargeStateDef.undefined;
            int asked = Count("recv 18016");
            Assert.False(charge.DetectFirstCharge());
            Assert.False(charge.DetectFirstChargeButton());
            Until(() => charge.FirstChargeState == MyChargeManager.FirstChargeStateDef.unavail);
            Assert.Equal(asked + 1, Count("recv 18016"));
        }

        [Fact]
        public void AnUnpaidPurchaseIsToldAndNothingIsSentWhileAPaidOneIsSent()
        {
            OpenCharge();
            // Waits for the shop-list request from opening before buying.
            Until(() => ServerLog.Contains("recv 18011"));
            // An unpaid purchase only shows a tint, and a second later no buy request has reached
            // the server.
            Click(Charge + "SubTabs[0]/Content/Item1/ButtonBuy");
            Assert.Contains("支付未完成，本次购买没有成功", PlayerLoop.Screen());
            PlayerLoop.Wait(1f);
            Assert.DoesNotContain("recv 18012", ServerLog);

            // After PayNextPurchaseInTest the buy request carries the product's order id and
            // receipt, and the first-charge state is asked again.
            Billing.PayNextPurchaseInTest();
            int asked = Count("recv 18016");
            Click(Charge + "SubTabs[0]/Content/Item1/ButtonBuy");
            Until(() => Count("recv 18016") > asked);       // after a paid purchase the states are asked again
            Assert.Contains("recv 18012 m_player_charge_shop_buy_tos {\"id\":2,\"order_id\":\"order-com.game.gold60\",\"check_data\":\"receipt-com.game.gold60\"}", ServerLog);

            // Entry 3 with one recorded purchase drops out of the shop list, leaving ids 1 and 2.
            charge.UpdateChargeShopList(new List<proto.t_charge_shop_buy_times> { new proto.t_charge_shop_buy_times { id = 3, times = 1 } });
            List<IGridDataHolder> shop = charge.GetChargeShopList();
            Assert.Equal(new[] { 1, 2 }, shop.ConvertAll(d => (d as ChargeShopData).config.id));
        }

        [Fact]
        public void AShopIsAskedWhenMissingOrStaleAndAMysteryShopComesAndGoesAtItsTime()
        {
            MyShopManager shops = MyShopManager.Instance;
            GameObject building = SceneBuildingControl.Instance.MysteryShop;
            // The building stays hidden until the server pushes the shop-open message.
            Assert.False(building.activeSelf);

            // Opening triggers an info request for shop 2, a tint and the building.
            server.Execute("push m_goods_shop_open_toc");
            Until(() => shops.ShopAvailable(ShopID.Mystery));
            Assert.Contains("recv 23005 m_goods_shop_info_tos {\"shop_id\":2}", ServerLog);
            Assert.Contains("\"神秘商店出现了！60分钟后离开\"", PlayerLoop.Screen("ui_Shop_MysteryTint"));
            Assert.True(building.activeSelf);
            ShopInfo info = shops.GetShopInfo(ShopID.Mystery);

            // The pushed info updates the same ShopInfo object in place rather than replacing it.
            server.Execute("push m_goods_shop_info_toc {\"shop_info\":{\"shop_id\":2,\"refresh_time\":1}}");
            Until(() => info.ShopData.refresh_time == 1);
            Assert.Equal(1, Count("recv 23005"));        // kept while fresh
            Assert.Same(info, shops.GetShopInfo(ShopID.Mystery));
            Until(() => info.ShopData.refresh_time > 1);                    // stale: asked again

            // A disappear_time two seconds ahead hides the building and makes the shop unavailable
            // once it passes, with two info requests sent by then.
            server.Execute("push m_goods_shop_info_toc {\"shop_info\":{\"shop_id\":2,\"refresh_time\":2000000000,\"disappear_time\":" + (ServerTime.Time + 2) + "}}");
            Until(() => !building.activeSelf);
            Assert.False(shops.ShopAvailable(ShopID.Mystery));
            Assert.Equal(2, Count("recv 23005"));
        }

        [Fact]
        public void TheMysteryShopsBuildingOpensItsTabWhereGoodsAreBoughtAndRefreshed()
        {
            const string Shop = "UIRoot/UIControl/Layer0/ui_ShopTabbed/";
            server.Execute("push m_goods_shop_open_toc");
            Until(() => SceneBuildingControl.Instance.MysteryShop.activeSelf);
            // Clicking the building opens the tabbed shop with tab 1 selected.
            Click("SceneBuildingControl/MysteryShop");
            Until(() => Shows(Shop + "Content/Item3", "\"疾风靴\""));
            Assert.Contains("toggle:on", Screen(Shop + "TabButton/toggleBtns[1]"));
            Assert.Contains("\"强化石\"", Screen(Shop + "Content/Item0"));
            Assert.Contains("\"50\"", Screen(Shop + "ButtonRefresh/RefreshCost"));

            // Buying item 0 sends the shop id and the item's goods id, and the money then shows
            // 95; a refresh sends the shop id and the money shows 50.
            Click(Shop + "Content/Item0/UIItem");
            Until(() => Shows(Shop + "Money", "\"95\""));
            Assert.Contains("recv 23006 m_goods_shop_buy_tos {\"shop_id\":2,\"goods_tid\":5002}", ServerLog);
            Click(Shop + "ButtonRefresh");
            Until(() => Shows(Shop + "Content/Item0", "\"凤羽冠碎片\""));
            Assert.Contains("recv 23007 m_goods_shop_refresh_tos {\"shop_id\":2}", ServerLog);
            Assert.Contains("\"50\"", Screen(Shop + "Money"));
            // A failing refresh reply shows the notice for code 3 as the tint.
            server.Execute("push m_goods_shop_refresh_toc {\"result\":3}");
            Until(() => Tint == "金币不足");
        }
    }
}
