/*
 * Drives the blacksmith window through its strengthen, star-up and resolve tabs by clicking paths
 * and reading screen text. Each test then checks the request the action sends to the server and
 * how the window redraws from the reply. Actions the server accepts are followed by a second 23001
 * request in the server log; the first comes from the constructor's goods request. The constructor
 * zeroes the player's level and asks for player info, heroes and backpack goods. It waits for all
 * three replies, so every test starts from the same loaded state, and Lower and Open are shared by
 * the tests.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The blacksmith against the game server stand-in, opened as the host's `open ui_Blacksmith` does once the player
    // (level 10, VIP 2, 100 coin), heroes and goods are asked as after entering the game. The stand-in's goods list
    // never changes, so a test lowers a piece locally first to see the reply's list bring it back.
    [Collection("Engine")]
    public class BlacksmithTests : GameServerTest
    {
        /// <summary>
        /// Each prefix ends with a slash so a child path can be appended directly, as in Strengthen
        /// + "Container".
        /// </summary>
        const string Strengthen = "ui_Blacksmith/Strengthen/";
        const string Upgrade = "ui_Blacksmith/Upgrade/";
        const string Resolve = "ui_Blacksmith/Resolve/";

        public BlacksmithTests()
        {
            Connect();
            // Zeroing the level first means level 10 in the wait below can only come from the
            // player-info reply, not from a value left by an earlier test.
            player.level = 0;
            net.playerController.GetPlayerInfo();
            net.heroController.GetHeroList();
            net.goodsController.GetGoodsList(GoodsLocation.Backpack);
            // If any of the three replies is missing after 10 seconds the constructor fails, so no
            // test runs on partial data.
            Assert.True(PlayerLoop.WaitUntil(() => MyGoodsManager.Instance.Get(2) != null && MyHeroManager.Instance.getHeroInfo(1).heroData != null
                && player.level == 10, 10f));
        }

        /// <summary>
        /// Returns the node so the caller can change a field in one expression, as
        /// Lower(2).Strengthen = 2 does; SetBaseDirty is called before that assignment.
        /// </summary>
        static GoodsNode Lower(int id)
        {
            GoodsNode node = MyGoodsManager.Instance.Get(id);
            node.SetBaseDirty();
            return node;
        }

        /// <summary>
        /// Tab 0 is what the window opens on, so only tabs 1 and 2 need a click on their toggle;
        /// the overload taking a UI config opens the window itself.
        /// </summary>
        void Open(int tab)
        {
            Open(UIConfig.ui_Blacksmith);
            if (tab > 0)
                Do("click ui_Blacksmith/TabButton/toggleBtns[" + tab + "]/uiItem");
        }

        [Fact]
        public void StrengthenShowsTheNextLevelAndItsCostsSendsItAndTheReplyRefreshesWithTheEffect()
        {
            // With piece 2 at strengthen 2 the next level is 3, the value the request below must
            // carry.
            Lower(2).Strengthen = 2;
            Open(0);
            string list = Screen(Strengthen + "EquipListPanel/EquipList");      // worn first, then by colour
            string[] icons = { "Item1003", "Item1004", "Item1002", "Item1005", "Item1001" };
            // Rows are checked in order; Item0 is the worn piece and is the only one with a
            // HeroIcon.
            for (int i = 0; i < icons.Length; i++)
                Assert.Contains("Item" + i + "/Icon/Icon  sprite:" + icons[i], list);
            Assert.Contains("Item0/HeroIcon", list);
            Assert.DoesNotContain("Item1/HeroIcon", list);
            // Nothing is selected until a row is clicked, so the empty container shows.
            Assert.Contains("Container_None", Screen(Strengthen));

            Do("click " + Strengthen + "EquipListPanel/EquipList/Item2");
            string box = Screen(Strengthen + "Container");
            Assert.Contains("EquipName  \"龙牙剑\"", box);
            Assert.Contains("EquipLocation  \"未装备\"", box);
            // Before values are those of level 2 and after values those of level 3, each after
            // value wrapped in a colour tag.
            Assert.Contains("Property_Before  \"121\\n12%\"", box);
            Assert.Contains("Property_After  \"<color=#1d7506ff>154</color>\\n<color=#1d7506ff>15%</color>\"", box);
            Assert.Contains("Cost_OneTime2  \"900\" " + Color.red, box);             // 900 coin of 100
            Assert.Contains("Cost_OneKey2  \"3600\" " + Color.red, box);             // levels 3..5 (the last)
            Assert.Contains("Cost_OneTime2_Goods  \"3\"\n", box + "\n");             // stones: 30 owned
            Assert.Contains("Cost_Goods1/Icon  sprite:Item5002", box);

            // The request carries goods id 2 and target level 3, and the reply leads to a second
            // goods request.
            Do("click " + Strengthen + "Container/Available/Button_Strength");
            Assert.True(Received("recv 23003 m_goods_strengthen_tos {\"goods_id\":2,\"strengthen\":3}"), ServerLog);
            Assert.True(Received("recv 23001 ", 2), ServerLog);
            // The reply arrives asynchronously, so the container is polled for up to 10 seconds
            // until it shows +3; the former after values then become the before values and the
            // effect object appears.
            Assert.True(PlayerLoop.WaitUntil(() => Screen(Strengthen + "Container").Contains("Equip/Strengthen  \"+3\""), 10f));
            Assert.Contains("Property_Before  \"154\\n15%\"", Screen(Strengthen + "Container"));
            Assert.NotNull(PlayerLoop.Find(Strengthen + "Container/Equip/equip_strengthen"));
        }

        [Fact]
        public void TheMaximumLevelShowsUnavailableAndAWornPieceNamesItsHero()
        {
            Open(0);
            Do("click " + Strengthen + "EquipListPanel/EquipList/Item0");          // +5 is the table's last level
            string box = Screen(Strengthen + "Container");
            // A worn piece names its wearer in the location line, unlike the unworn piece in the
            // test above.
            Assert.Contains("EquipLocation  \"装备者：<color=#0a77a4ff>剑士</color>\"", box);
            Assert.Contains("Unavailable  \"已强化到最高级\"", box);
            // At the last level only the unavailable note is drawn, with neither button nor after
            // values.
            Assert.DoesNotContain("Button_Strength", box);
            Assert.DoesNotContain("Property_After", box);
        }

        [Fact]
        public void OneKeyStrengthenGoesToThePlayersLevelWithTheVipRightAndAsksForTheChargeWithout()
        {
            Open(0);
            // Item4 is goods id 1, and one-key strengthening asks for level 10, the player's
            // level, in a single request.
            Do("click " + Strengthen + "EquipListPanel/EquipList/Item4", "click " + Strengthen + "Container/Available/Button_Onekey");
            Assert.True(Received("recv 23003 m_goods_strengthen_tos {\"goods_id\":1,\"strengthen\":10}"), ServerLog);

            // With VIP 0 the one-key right is missing, so the button opens a message box instead
            // of sending.
            mySingleton<PlayerInfo>.Instance.vip_level = 0;
            Do("click " + Strengthen + "Container/Available/Button_Onekey");
            Assert.Contains("\"一键强化功能需要VIP2才能使用，是否前往充值？\"", Screen("ui_MessageBox"));
            Do("click ui_MessageBox/ButtonOk");
            Assert.NotNull(PlayerLoop.Find("ui_ChargeMain"));
            // Accepting the message box opens the charge screen, and only the first one-key
            // request reached the server.
            Assert.Equal(1, Count("recv 23003 "));
        }

        [Fact]
        public void StarUpAddsAndRemovesMaterialsByClickAndHoldAndTheReplyShowsTheNewStars()
        {
            // Star 1 makes the progress bar measure star 1 to 2.
            Lower(2).Star = 1;
            // Opens the window in code and sets tab and equipment directly, then waits half a
            // second for it to draw.
            UIBlacksmith blacksmith = MyUIManager.Instance.UI_Control.ShowUI(UIConfig.ui_Blacksmith) as UIBlacksmith;
            blacksmith.SetTab(1);                                                  // as the heroes' and handbook's equipment buttons do
            blacksmith.SetEquip(MyGoodsManager.Instance.Get(2));
            PlayerLoop.Wait(0.5f);
            Assert.Contains("EquipName  \"龙牙剑\"", Screen(Upgrade + "Container"));
            const string mats = Upgrade + "MaterialListPanel/Materials/";
            Assert.Contains("ProgressText  \"0/600\"", Screen(Upgrade + "Container"));        // blue, star 1 to 2
            Assert.Contains("Item3/Count  \"0/12\"", Screen(mats));

            Do("click " + mats + "Item0", "click " + mats + "Item3");              // a white sword (100) and a fragment (50)
            Assert.Contains("ProgressText  \"150/600\"", Screen(Upgrade + "Container"));
            Assert.Contains("Item0/Count  \"1/1\"", Screen(mats));
            // Clicking Item0 again at 1/1 leaves it there, and its ButtonUIItem removes one,
            // bringing it back to 0/1.
            Do("click " + mats + "Item0", "click " + mats + "Item0/ButtonUIItem");    // one sword only
            Assert.Contains("Item0/Count  \"0/1\"", Screen(mats));

            // Holding the fragment for 5 seconds keeps adding until the count reaches its limit of
            // 12.
            tk2dUIItem fragment = PlayerLoop.Find(mats + "Item3").GetComponent<tk2dUIItem>();
            fragment.Press();
            PlayerLoop.Wait(5f);
            fragment.Release();
            Assert.Contains("Item3/Count  \"12/12\"", Screen(mats));
            // With the sword added back, the total is 100 + 12 × 50 = 700 exp; 600 completes star
            // 2 and the remaining 100 shows against the next bar of 900.
            Do("click " + mats + "Item0");
            string box = Screen(Upgrade + "Container");
            Assert.Contains("ProgressText  \"100/900\"", box);                     // 700 exp: star 2 and 100 more
            // The 2000 cost is wrapped in a red tag while the player holds 100 coin.
            Assert.Contains("CostText  \"<color=#ee1111ff>2000</color>\"", box);
            Assert.Contains("Property_After  \"<color=#1d7506ff>154</color>\\n<color=#1d7506ff>15%</color>\"", box);
            Assert.Contains("Stars/Stars[0]  sprite:star_on", box);

            Do("click " + Upgrade + "Container/ButtonUpgrade");
            // Each chosen material is sent with its count: goods 1 once and goods 6 twelve times.
            Assert.True(Received("recv 23004 m_goods_upgrade_star_tos {\"goods_id\":2,\"goods_list\":[{\"goods_id\":1,\"num\":1},{\"goods_id\":6,\"num\":12}]}"), ServerLog);
            Assert.True(Received("recv 23001 ", 2), ServerLog);
            // After the reply the bar resets to 0 of 900 and the chosen counts go back to 0.
            Assert.True(PlayerLoop.WaitUntil(() => Screen(Upgrade + "Container").Contains("ProgressText  \"0/900\""), 10f));
            Assert.Contains("Container/Stars/Stars[0]  sprite:star_on", Screen(Upgrade + "Container"));
            Assert.Contains("Item3/Count  \"0/12\"", Screen(mats));
        }

        [Fact]
        public void ResolveShowsTheRewardsAsksForPurpleAndOrangeAndTheReplyRefreshesTheList()
        {
            Open(2);
            // Selecting a piece with no resolve row leaves the empty container.
            Do("click " + Resolve + "EquipListPanel/EquipList/Item0");             // no row for it in the resolve table
            Assert.Contains("Container_None", Screen(Resolve));
            Do("click " + Resolve + "EquipListPanel/EquipList/Item2");
            string box = Screen(Resolve + "Container");
            // A resolvable piece shows its gold and item rewards with counts and names.
            Assert.Contains("GoldItem/Count  \"900\"", box);
            Assert.Contains("GoldItem/Name  \"金币\"", box);
            Assert.Contains("AwardItem/Count  \"3\"", box);
            Assert.Contains("AwardItem/Name  \"强化石\"", box);
            // Piece 2 is resolved without confirmation, and after the reply the selection clears
            // so the empty container returns.
            Do("click " + Resolve + "Container/ButtonUpgrade");
            Assert.True(Received("recv 23014 m_goods_resolve_tos {\"goods_id\":2}"), ServerLog);
            Assert.True(Received("recv 23001 ", 2), ServerLog);
            PlayerLoop.WaitUntil(() => false, 0.5f);    // the reply, in real time
            Assert.Contains("Container_None", Screen(Resolve));

            // Item1 is goods id 4, which asks for confirmation first. Cancel sends nothing and the
            // following OK sends once, so two resolve requests are counted in all.
            Do("click " + Resolve + "EquipListPanel/EquipList/Item1", "click " + Resolve + "Container/ButtonUpgrade");
            Assert.Contains("\"该装备品质较高，确定要分解吗？\"", Screen("ui_MessageBox"));
            Do("click ui_MessageBox/ButtonCancel", "click " + Resolve + "Container/ButtonUpgrade", "click ui_MessageBox/ButtonOk");
            Assert.True(Received("recv 23014 m_goods_resolve_tos {\"goods_id\":4}"), ServerLog);
            Assert.Equal(2, Count("recv 23014 "));
            Assert.True(Received("recv 23001 ", 3), ServerLog);
            PlayerLoop.WaitUntil(() => false, 0.5f);    // the reply, in real time
            // The window stays on the resolve tab after the refreshed list is drawn.
            Assert.Contains("toggleBtns[2]  toggle:on", Screen("ui_Blacksmith/TabButton"));
            Assert.Contains("Container_None", Screen(Resolve));
        }

        [Fact]
        public void StarUpAndResolveTabsAreHiddenBelowTheirLevels()
        {
            // At level 6 the star-up toggle is still listed while the resolve toggle is not.
            mySingleton<PlayerInfo>.Instance.level = 6;
            Open(0);
            string tabs = Screen("ui_Blacksmith/TabButton");
            Assert.Contains("toggleBtns[1]", tabs);
            Assert.DoesNotContain("toggleBtns[2]", tabs);
        }

        [Fact]
        public void AFailingReplyShowsItsNoticeAndStarUpWithoutMaterialsSaysSo()
        {
            Open(1);
            // With no materials chosen, upgrade sends nothing.
            Do("click " + Upgrade + "EquipListPanel/EquipList/Item2", "click " + Upgrade + "Container/ButtonUpgrade");
            Assert.DoesNotContain("recv 23004", ServerLog);
            // Adding and then removing a material leaves none chosen, so upgrade shows a tint
            // instead of sending.
            Do("click " + Upgrade + "MaterialListPanel/Materials/Item0", "click " + Upgrade + "MaterialListPanel/Materials/Item0/ButtonUIItem",
                "click " + Upgrade + "Container/ButtonUpgrade");
            Assert.Contains("请选择升星材料", Tint);
            Assert.DoesNotContain("recv 23004", ServerLog);

            // Pushed replies with result 3 and 8 show their server notices as tints.
            server.Execute("push m_goods_strengthen_toc {\"result\":3,\"goods_id\":2}");
            Assert.True(PlayerLoop.WaitUntil(() => Tint.Contains("金币不足"), 10f));
            server.Execute("push m_goods_resolve_toc {\"result\":8}");
            Assert.True(PlayerLoop.WaitUntil(() => Tint.Contains("材料不足"), 10f));
            // The half-second wait gives any late goods request time to appear; the count stays at
            // the constructor's one, so failing replies ask for no refresh.
            PlayerLoop.Wait(0.5f);
            Assert.Equal(1, Count("recv 23001 "));
        }
    }
}
