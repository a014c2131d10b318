/*
 * Tests the guild guard panel and its feeding against a test game server, in strict mode, so any
 * exception the client logs fails the test on dispose. The constructor connects, sets VIP 2 and
 * 5000 gold, turns on the gold-feed confirmation and waits for goods 13 in the backpack. Each test
 * opens the guard from the guild mine panel and waits for its state request. Goods feeding is
 * previewed on the client, and only the chosen list is sent; gold feeding asks for confirmation
 * until told not to. Pushed replies and a second, refusing server cover the failures.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The guild guard against the game server stand-in (level 12 with 300 of 320 exp, gold feed 1 of 3 used at VIP 2),
    // opened from my guild as a player does.
    [Collection("Engine")]
    public class GuildGuardTests : GameServerTest
    {
        /// <summary>
        /// Path prefixes into the screen dump for the goods-feeding and gold-feeding panels inside
        /// the guard.
        /// </summary>
        const string Feed = "ui_GuildGuard/UIFeedGoods/";
        const string Gold = "ui_GuildGuard/UIFeedGold/";

        /// <summary>
        /// A second server that answers the goods-feed request with result 8; it is created only by
        /// the failure test.
        /// </summary>
        Stubs.GameServer failing;

        public GuildGuardTests() : base(strict: true)
        {
            Connect();
            MyGuildManage.Instance.FeedMessageBox = true;
            player.vip_level = 2;
            player.gold = 5000;
            net.goodsController.GetGoodsList(GoodsLocation.Backpack);
            Assert.True(PlayerLoop.WaitUntil(() => MyGoodsManager.Instance.Get(13) != null, 10f));
        }

        public override void Dispose()
        {
            // Stops the extra server, then lets the base stop the main servers and run its strict
            // check of the error log.
            failing?.Stop();
            base.Dispose();
        }

        static tk2dUIItem Press(string path)
        {
            // Press holds the item down instead of clicking it; the caller releases the returned
            // item, and tips and held repeats last only while it is pressed.
            tk2dUIItem item = PlayerLoop.Find(path).GetComponent<tk2dUIItem>();
            Assert.True(item.Press());
            return item;
        }

        void OpenGuard()
        {
            MyUIManager.Instance.UI_Control.ShowUI(UIConfig.ui_GuildMine);
            Do("click ui_GuildMine/GuardBtn");
            // Opening is done once the state request 22025 has been sent and the busy banner has
            // gone.
            UntilServer("send 22025");
        }

        [Fact]
        public void TheGuardShowsLevelStarsExpStatsAndSkillsWithTheirTips()
        {
            OpenGuard();
            string guard = Screen("ui_GuildGuard");
            Assert.Contains("Prop/Level  \"Lv.12\"", guard);
            Assert.Contains("Star/Icon[0]  sprite:star_on", guard);
            Assert.Contains("Star/Icon[1]  sprite:star_off", guard);
            // 300 of 320 exp is 0.9375, which shows as 0.94.
            Assert.Contains("ProgBar  progress:0.94", guard);
            Assert.Contains("ProgText  \"300/320\"", guard);
            Assert.Contains("Prop/hp  \"生命：4000\"", guard);
            Assert.Contains("Prop/phy_att  \"物理攻击：260\"", guard);
            Assert.Contains("Prop/hit  \"命中：95\"", guard);
            Assert.Contains("DogSkill[2]/Icon  sprite:s10", guard);

            tk2dUIItem skill = Press("ui_GuildGuard/Prop/DogSkill[0]/UIItem");      // the tip while pressed
            string tip = Screen("ui_GuildGuard/Prop/DogSkill[0]/tip_DogSkill");
            Assert.Contains("<color=#04b2ebff>守护</color>", tip);
            Assert.Contains("守卫抵挡<color=#6efd71ff>10</color>", tip);
            Assert.Contains("<color=#ffdc7fff>守卫1级时生效</color>", tip);
            // Releasing the press removes the tip.
            skill.Release();
            Assert.Null(PlayerLoop.Find("ui_GuildGuard/Prop/DogSkill[0]/tip_DogSkill"));

            // A pushed state redraws the panel: level 25 lights the second star, and 58 exp fills
            // 0.10 of the bar.
            Push("m_guild_guard_state_toc", "{\"result\":1,\"guard_state\":[{\"level\":25,\"exp\":58}]}");
            guard = Screen("ui_GuildGuard");
            Assert.Contains("Prop/Level  \"Lv.25\"", guard);
            Assert.Contains("Star/Icon[1]  sprite:star_on", guard);
            Assert.Contains("Star/Icon[2]  sprite:star_off", guard);
            Assert.Contains("ProgBar  progress:0.10", guard);
            Assert.Contains("Prop/hp  \"生命：7000\"", guard);

            // A result of 2 shows the failure notice in the tint.
            Push("m_guild_guard_state_toc", "{\"result\":2}");
            Assert.Equal("操作失败", Tint);
        }

        [Fact]
        public void FeedingGoodsPreviewsByClickAndHoldThenSendsTheListAndRefreshes()
        {
            OpenGuard();
            Do("click ui_GuildGuard/FeedGoodsBtn");
            // free equipment (not the one worn by a hero) and the guard food, nothing else of the backpack
            string list = Screen(Feed + "Materials");
            // The expected icons in slot order; Item5 must be absent, so exactly five materials
            // are listed.
            string[] icons = { "Item1001", "Item1005", "Item1002", "Item1004", "Item5201" };
            for (int i = 0; i < icons.Length; i++)
                Assert.Contains("Item" + i + "/Icon  sprite:" + icons[i], list);
            Assert.DoesNotContain("Item5/", list);

            Do("click " + Feed + "Materials/Item0/UIItem");              // +10
            Assert.Contains("ProgText  \"310/320\"", Screen(Feed));
            tk2dUIItem food = Press(Feed + "Materials/Item4/UIItem");    // held: 4 x 25
            // Holding for 1.8 s adds four food at 25 each: 310 + 100 = 410 passes the 320 need,
            // giving level 13 with 90 of 340.
            PlayerLoop.Wait(1.8f);
            food.Release();
            Assert.Contains("Item4/Count  \"4/5\"", Screen(Feed + "Materials"));
            Assert.Contains("Level  \"Lv.13\"", Screen(Feed));
            Assert.Contains("ProgText  \"90/340\"", Screen(Feed));
            // Each button click takes one food back: 90 − 25 = 65.
            Do("click " + Feed + "Materials/Item4/ButtonUIItem");
            Assert.Contains("ProgText  \"65/340\"", Screen(Feed));
            // Three more removals take the preview below the start of level 13: 65 − 75 = −10, so
            // it falls back to level 12 at 320 − 10 = 310.
            Do("click " + Feed + "Materials/Item4/ButtonUIItem", "click " + Feed + "Materials/Item4/ButtonUIItem",
                "click " + Feed + "Materials/Item4/ButtonUIItem");
            Assert.Contains("Level  \"Lv.12\"", Screen(Feed));
            Assert.Contains("ProgText  \"310/320\"", Screen(Feed));
            // Two food clicks give 310 + 50 = 360, which is level 13 with 40 of 340, the value the
            // server's refresh shows afterwards.
            Do("click " + Feed + "Materials/Item4/UIItem", "click " + Feed + "Materials/Item4/UIItem");

            Do("click " + Feed + "FeedBtn");
            // The upgrade effect on the hero appears only after the feed reply, so the test waits
            // for it before reading the log.
            Until(() => PlayerLoop.Find(Feed + "HeroContainer/hero_upgrade") != null);
            // The sent list holds only the chosen items: the equipment goods 1 once and food goods
            // 13 twice.
            Assert.Contains("recv 22026 m_guild_guard_feed_goods_tos {\"goods_list\":[{\"goods_id\":1,\"num\":1},{\"goods_id\":13,\"num\":2}]}", ServerLog);
            UntilServer("recv 23001", 2);
            // After the refresh the food selection is back to 0, and the bar shows the fed result
            // of 40 of 340.
            Assert.Contains("Item4/Count  \"0/5\"", Screen(Feed + "Materials"));
            Assert.Contains("ProgText  \"40/340\"", Screen(Feed));
        }

        [Fact]
        public void FeedingGoodsNeedsAChoiceRestoresTheBarOnFailureAndStopsAtTheMaxLevel()
        {
            OpenGuard();
            Do("click ui_GuildGuard/FeedGoodsBtn", "click " + Feed + "FeedBtn");
            // With nothing chosen, the feed button only shows a tint and sends no request.
            Assert.Equal("请选择喂食装备", Tint);
            Assert.DoesNotContain("recv 22026", ServerLog);

            // a server that refuses the feeding: the bar goes back, a second try sends the same list
            string dir = Path.Combine(Path.GetTempPath(), "guard-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "feed.json"), "{\"id\":22026,\"tos\":\"m_guild_guard_feed_goods_tos\",\"toc\":\"m_guild_guard_feed_goods_toc\",\"fields\":{\"result\":8}}");
            failing = new Stubs.GameServer(dir, serverLog);
            failing.Start(0);
            // Setting the client's port sends its next requests to the refusing server.
            MyNetManager.Instance.port = failing.Port;
            Do("click " + Feed + "Materials/Item4/UIItem");
            // One food gives 300 + 25 = 325, which is level 13 with 5 of 340.
            Assert.Contains("ProgText  \"5/340\"", Screen(Feed));
            Do("click " + Feed + "FeedBtn");
            UntilServer("send 22026");
            // On failure the preview goes back to the server's level 12 at 300/320, while the
            // choice stays, so the second press sends the same list.
            Assert.Equal("材料不足", Tint);
            Assert.Contains("Level  \"Lv.12\"", Screen(Feed));
            Assert.Contains("ProgText  \"300/320\"", Screen(Feed));
            Do("click " + Feed + "FeedBtn");
            UntilServer("send 22026", 2);
            // Both failed tries carried the same single-item list.
            Assert.Equal(2, Regex.Matches(ServerLog, Regex.Escape("{\"goods_list\":[{\"goods_id\":13,\"num\":1}]}")).Count);

            // at the top level the preview keeps the exp past the need, and then takes nothing more
            MyNetManager.Instance.port = server.Port;
            // Closing the feed panel asks the main server for the guard state again.
            Do("click " + Feed + "CloseBtn");
            UntilServer("send 22025", 2);
            Push("m_guild_guard_state_toc", "{\"result\":1,\"guard_state\":[{\"level\":30,\"exp\":670}]}");
            Do("click ui_GuildGuard/FeedGoodsBtn", "click " + Feed + "Materials/Item4/UIItem");
            Assert.Contains("Level  \"Lv.30\"", Screen(Feed));
            // At level 30 the preview keeps 670 + 25 = 695 past the 680 need without levelling up.
            Assert.Contains("ProgText  \"695/680\"", Screen(Feed));
            Do("click " + Feed + "Materials/Item4/UIItem");
            // The second click is refused, so the chosen count stays at 1.
            Assert.Contains("Item4/Count  \"1/5\"", Screen(Feed + "Materials"));
        }

        [Fact]
        public void FeedingGoldConfirmsTheCostUntilToldNotToAskShowsTheCritAndAppliesThePlayerChange()
        {
            OpenGuard();
            Do("click ui_GuildGuard/FeedGoldBtn");
            UntilServer("send 22027");
            // One of the three feeds is used; the price of 40 and the exp of 60 come from the
            // state reply.
            Assert.Contains("Times  \"今日次数：1/3\"", Screen(Gold));
            Assert.Contains("GemText  \"40\"", Screen(Gold));
            Assert.Contains("ExpText  \"60\"", Screen(Gold));

            Do("click " + Gold + "OKbtn");
            Assert.Contains("Desc  \"是否花费40钻石喂养守护兽？\"", Screen("ui_MessageBoxCleck"));
            // Ticking the box before OK clears FeedMessageBox, so later gold feeds are sent
            // without asking.
            Do("click ui_MessageBoxCleck/IsChecked", "click ui_MessageBoxCleck/OKbtn");
            UntilServer("send 22028");
            Assert.False(MyGuildManage.Instance.FeedMessageBox);
            Assert.Null(PlayerLoop.Find("ui_MessageBoxCleck"));
            // The reply's player change takes the cost off: 5000 − 40 = 4960.
            Assert.Equal(4960, PlayerInfo.Instance.gold);
            Assert.Contains("Times  \"今日次数：2/3\"", Screen(Gold));
            Assert.Contains("GemText  \"80\"", Screen(Gold));
            // The crit and exp texts appear only after the reply, so each one is waited for.
            Until(() => Screen().Contains("\"2倍暴击！\""));
            Until(() => Screen().Contains("\"守护经验+60\""));

            Do("click " + Gold + "OKbtn");                     // not asked again
            Assert.Null(PlayerLoop.Find("ui_MessageBoxCleck"));
            UntilServer("send 22028", 2);
        }

        [Fact]
        public void FeedingGoldCanBeCancelledAndShowsTheLastFeedAndTheFailures()
        {
            OpenGuard();
            Do("click ui_GuildGuard/FeedGoldBtn");
            UntilServer("send 22027");
            // Closing the confirmation sends nothing and leaves the flag set.
            Do("click " + Gold + "OKbtn", "click ui_MessageBoxCleck/CloseBtn");
            Assert.Null(PlayerLoop.Find("ui_MessageBoxCleck"));
            Assert.True(MyGuildManage.Instance.FeedMessageBox);
            Assert.DoesNotContain("recv 22028", ServerLog);

            // A pushed gold state updates the times used and the shown price.
            Push("m_guild_guard_feed_gold_state_toc", "{\"state\":{\"times\":3}}");
            Assert.Contains("Times  \"今日次数：3/3\"", Screen(Gold));
            Assert.Contains("GemText  \"80\"", Screen(Gold));
            Push("m_guild_guard_feed_gold_toc", "{\"result\":6}");
            Assert.Equal("次数已用完", Tint);
            // A success with empty state and player-change lists leaves both the times and the
            // gold unchanged.
            Push("m_guild_guard_feed_gold_toc", "{\"result\":1,\"crit\":3,\"state\":[],\"player_change\":[]}");
            Assert.Contains("Times  \"今日次数：3/3\"", Screen(Gold));
            Assert.Equal(5000, PlayerInfo.Instance.gold);

            // Closing the gold panel asks for the guard state again.
            Do("click " + Gold + "CloseBtn");
            Assert.Null(PlayerLoop.Find("ui_GuildGuard/UIFeedGold"));
            UntilServer("send 22025", 2);

            MyUIManager.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_GuildGuard).Close();      // replies with the guard closed
            Push("m_guild_guard_feed_gold_state_toc", "{\"state\":{\"times\":1}}");
            Push("m_guild_guard_state_toc", "{}");
            // A failing feed-goods reply still shows its tint while the guard is closed.
            Push("m_guild_guard_feed_goods_toc", "{\"result\":5}");
            Assert.Equal("等级不足", Tint);
            // Until asserts that, after this push with the guard closed, gold reaches 4960 within
            // ten seconds.
            Push("m_guild_guard_feed_gold_toc", "{}", () => PlayerInfo.Instance.gold == 4960);
        }
    }
}
