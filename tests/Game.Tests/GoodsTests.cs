/*
 * Checks the backpack UI and its goods requests against a test game server. The constructor
 * connects, asks for heroes, the formation and the backpack goods, waits until goods type 6101 and
 * hero 1's data have arrived, and then opens the backpack. Tests click slots by path and compare
 * the screen dump of the detail and sell panels. They read the server log for the request lines
 * the client sent and push server messages to check replies and failures. They also call the
 * attribute manager directly for the strengthen, upgrade, star and suit rules.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The backpack and its requests against the game server stand-in: the goods list, heroes and formations are
    // asked as after entering the game, then the backpack is opened the way the host's `open ui_Backpack` does.
    [Collection("Engine")]
    public class GoodsTests : GameServerTest
    {
        /// <summary>
        /// Path prefixes into the screen dump; slots under Content are named Item0, Item1 and so on
        /// by their place in the list.
        /// </summary>
        const string Backpack = "ui_Backpack/";
        const string Detail = "ui_Backpack/Detail/";

        public GoodsTests()
        {
            Connect();
            net.heroController.GetHeroList();
            net.heroController.GetFormation();
            net.goodsController.GetGoodsList(GoodsLocation.Backpack);
            // Opening waits until both the goods list and hero 1's data are loaded, so the
            // backpack first draws with both present.
            Assert.True(PlayerLoop.WaitUntil(() => MyGoodsManager.Instance.GetCountByTypeID(6101) > 0 && MyHeroManager.Instance.getHeroInfo(1).heroData != null, 10f));
            Open(UIConfig.ui_Backpack);
        }

        [Fact]
        public void TheBackpackShowsTheServersGoodsAndAClickShowsTheDetailWithTheButtonsOfItsKind()
        {
            string screen = Screen(Backpack + "Content");
            // Each dump line is a node path, two spaces, then the node's sprite or its quoted
            // text; Item1 is the +3 sword with its first star lit.
            Assert.Contains("Item1/Icon  sprite:Item1002", screen);
            Assert.Contains("Item1/Color  sprite:equip_frame_3", screen);
            Assert.Contains("Item1/Strengthen  \"+3\"", screen);
            Assert.Contains("Item1/Stars/Stars[0]  sprite:star_on", screen);
            Assert.Contains("Item1/Stars/Stars[1]  sprite:star_off", screen);
            Assert.Contains("Item5/Color  sprite:fragment_frame_4", screen);
            Assert.Contains("Item5/Count  \"12\"", screen);
            Assert.Contains("Item7/CornerMask/FragmentTag  sprite:equip_soulstone_tag", screen);
            // Item0 has no count line, while the fragments in Item5 show a count of 12.
            Assert.DoesNotContain("Item0/Count", screen);
            // The formation reply places heroes 1 and 2 in the first two of the five arena-defence
            // slots.
            Assert.Equal(new[] { 1, 2, 0, 0, 0 }, MyHeroManager.Instance.GetFormation(BattleType.ArenaDefend));

            // A click on a slot opens the Detail panel inside the backpack; its buttons depend on
            // the kind of goods.
            Do("click " + Backpack + "Content/Item1");
            Assert.Contains("Name  \"龙牙剑\"", Screen(Detail));
            Assert.Contains("物理攻击+154", Screen(Detail + "Property"));
            Assert.Contains("套装属性：", Screen(Detail + "Property"));
            Assert.Contains("ButtonLeft  [click] \"出售\"", Screen(Detail));
            // ButotnRight is the node's name exactly as the dump prints it.
            Assert.Contains("ButotnRight  [click] \"图鉴\"", Screen(Detail));

            string[] items = { "Item5", "Item8", "Item10" };
            string[] buttons = { "合成", "使用", "打开" };
            // items[i] and buttons[i] pair a slot with its right-button label: the fragment
            // composes, the consumable is used and the box opens.
            for (int i = 0; i < items.Length; i++)
            {
                Do("click " + Backpack + "Content/" + items[i]);
                Assert.Contains("ButotnRight  [click] \"" + buttons[i] + "\"", Screen(Detail));
            }
            // After the box in Item10 is shown, the Detail panel holds no fragment tag left over
            // from Item5.
            Assert.DoesNotContain("FragmentTag", Screen(Detail));     // the fragment's tag went with its corner
            Do("click " + Backpack + "Content/Item9");
            // Item9 gets a single sell button instead of the left and right pair, plus its owned
            // count of 30.
            Assert.Contains("ButtonSingle  [click] \"出售\"", Screen(Detail));
            Assert.Contains("Count  \"拥有30件\"", Screen(Detail));
            Assert.DoesNotContain("ButotnRight", Screen(Detail));

            // Item2 is worn by a hero, so clicking it opens no Detail panel.
            Do("click " + Backpack + "Content/Item2");      // worn by a hero: no detail
            Assert.Null(PlayerLoop.Find(Backpack + "Detail"));
        }

        [Fact]
        public void TheSellPopupCountsBetweenOneAndTheOwnedNumberAndTheSaleRefreshesTheBackpack()
        {
            Do("click " + Backpack + "Content/Item9", "click " + Detail + "ButtonSingle");
            const string sell = "ui_GoodsSell/";
            // The popup starts at 1 of the 30 owned, at a unit price of 5.
            Assert.Contains("Text_SellNumber  \"1/30\"", Screen(sell));
            Assert.Contains("Text_Price  \"5\"", Screen(sell));
            // Left at a count of 1 keeps 1: the count never goes below one.
            Do("click " + sell + "ButtonLeft");
            Assert.Contains("Text_SellNumber  \"1/30\"", Screen(sell));
            Do("click " + sell + "ButtonRight", "click " + sell + "ButtonRight");
            // Two right clicks give 3, and the total is 3 × 5 = 15.
            Assert.Contains("Text_SellNumber  \"3/30\"", Screen(sell));
            Assert.Contains("Text_PriceTotal  \"15\"", Screen(sell));
            // Max followed by another Right stays at 30, so the count never passes the owned
            // number; the total is 30 × 5 = 150.
            Do("click " + sell + "ButtonMax", "click " + sell + "ButtonRight");
            Assert.Contains("Text_SellNumber  \"30/30\"", Screen(sell));
            Assert.Contains("Text_PriceTotal  \"150\"", Screen(sell));

            Do("click " + sell + "ButtonSell");
            Assert.True(Received("recv 23008 m_goods_shop_sell_tos {\"goods_id\":10,\"num\":30}"), ServerLog);
            // The second goods-list request (23001) is the refresh after the sale; the first came
            // from the constructor.
            Assert.True(Received("recv 23001 ", 2), ServerLog);
            PlayerLoop.WaitUntil(() => false, 0.5f);    // the reply, in real time
            Assert.Null(PlayerLoop.Find("ui_GoodsSell"));
            // The popup has closed, and the slot shows the count from the refreshed list the
            // server sent, which here is still 30.
            Assert.Contains("Item9/Count  \"30\"", Screen(Backpack + "Content"));
        }

        [Fact]
        public void UsingAConsumableOpeningABoxAndComposingSendTheirRequests()
        {
            Do("click " + Backpack + "Content/Item8", "click " + Detail + "ButotnRight");
            // Using the consumable sends goods id 9 with num 1, and a second goods-list request
            // follows as the refresh.
            Assert.True(Received("recv 23002 m_goods_use_tos {\"goods_id\":9,\"num\":1}"), ServerLog);
            Assert.True(Received("recv 23001 ", 2), ServerLog);

            Do("click " + Backpack + "Content/Item5", "click " + Detail + "ButotnRight");
            // The compose request carries the fragment's type id 1003, not its goods id.
            Assert.True(Received("recv 23011 m_goods_compose_tos {\"goods_tid\":1003,\"num\":1}"), ServerLog);

            Do("click " + Backpack + "Content/Item10", "click " + Detail + "ButotnRight");
            Assert.True(Received("recv 23012 m_goods_open_box_tos {\"goods_id\":11}"), ServerLog);
            // The award panel opens only on the open-box reply, so the test waits for its title
            // before reading it.
            Until(() => Shows("ui_AwardPanel", "宝箱开出"));
            string panel = Screen("ui_AwardPanel");
            Assert.Contains("Title  \"宝箱开出\"", panel);
            Assert.Contains("UIAwardItems/Icon  sprite:awardsmall_coin", panel);     // goods 1 is coin
            Assert.Contains("UIAwardItems/Count  \"x500\"", panel);
            Assert.Contains("GoodsIcon/Icon  sprite:Item5002", panel);
            Assert.Contains("\"x3\"", panel);
        }

        [Fact]
        public void TheLordChestOpensWithItsFragmentAndComposingWithoutMaterialSaysSo()
        {
            Do("click " + Backpack + "Content/Item6", "click " + Detail + "ButotnRight");
            // Both refusals are decided on the client: a tint message shows and no compose or
            // open-box request is sent.
            Assert.Contains("合成材料不足", Tint);
            Do("click " + Backpack + "Content/Item11", "click " + Detail + "ButotnRight");
            Assert.Contains("缺少开启宝箱所需的道具", Tint);
            Assert.DoesNotContain("recv 23011", ServerLog);
            Assert.DoesNotContain("recv 23012", ServerLog);

            // After this pushed list, goods 13 (type 5101) sits in slot Item0, ahead of goods 12,
            // which is listed first in the message.
            server.Execute("push m_goods_get_goods_list_toc {\"goods_info\":[{\"id\":12,\"goods_tid\":6101,\"num\":1,\"star\":1},{\"id\":13,\"goods_tid\":5101,\"num\":2,\"star\":1}]}");
            Assert.True(PlayerLoop.WaitUntil(() => MyGoodsManager.Instance.Get(13) != null && MyGoodsManager.Instance.Get(13).TypeId == 5101, 10f));
            // The extra half second lets the backpack redraw from the new list before the click.
            PlayerLoop.Wait(0.5f);
            Do("click " + Backpack + "Content/Item0", "click " + Detail + "ButotnRight");
            Assert.True(Received("recv 23012 m_goods_open_box_tos {\"goods_id\":13}"), ServerLog);
        }

        [Fact]
        public void AFailingReplyShowsItsServerNotice()
        {
            // Pushed failing replies show their notice in the text tint even though no request was
            // made.
            server.Execute("push m_goods_shop_sell_toc {\"result\":7}");
            Assert.True(PlayerLoop.WaitUntil(() => Tint.Contains("背包已满"), 10f));
            server.Execute("push m_hero_equip_toc {\"result\":8}");
            Assert.True(PlayerLoop.WaitUntil(() => Tint.Contains("材料不足"), 10f));
            // The failed equip reply leaves goods 2 unequipped, with HeroID 0.
            Assert.Equal(0, MyGoodsManager.Instance.Get(2).HeroID);
        }

        // UIGoodsDetail opens the hero list from its equip button, which no kind of goods is given: shown as it would.
        [Fact]
        public void TheHeroListEquipsTheGoodsOnTheChosenHero()
        {
            GoodsNode sword = MyGoodsManager.Instance.Get(2);
            // Goods 2 is the sword; the list is given its goods through SetGoodsInfo after ShowUI
            // returns.
            UIConsumableHerolist list = MyUIManager.Instance.UI_Control.ShowUI(UIConfig.ui_ConsumableHeroList) as UIConsumableHerolist;
            list.SetGoodsInfo(sword);
            PlayerLoop.Wait(0.5f);
            Assert.Contains("Item0/Name  \"Lv.10 剑士\"", Screen("ui_ConsumableHeroList"));
            Assert.Contains("Item1/Name  \"Lv.8 弓手\"", Screen("ui_ConsumableHeroList"));

            // Clicking the second hero sends an equip request for hero 2 with goods 2; the reply
            // sets the goods' HeroID and the hero's first equip slot.
            Do("click ui_ConsumableHeroList/Content/Item1");
            Assert.True(Received("recv 20004 m_hero_equip_tos {\"hero_id\":2,\"goods_id\":2}"), ServerLog);
            Assert.True(PlayerLoop.WaitUntil(() => sword.HeroID == 2, 10f));
            Assert.Equal(2, MyHeroManager.Instance.getHeroInfo(2).heroData.equips[0].id);
            // Hero 2's equipment attributes take attribute 2 straight from the sword's final
            // attributes.
            Assert.Equal(sword.FinalAttrs.attributes[2], MyHeroManager.Instance.getHeroInfo(2).EquipAttrs.attributes[2]);
            PlayerLoop.Wait(0.5f);
            // The hero list closes itself after a successful equip.
            Assert.Null(PlayerLoop.Find("ui_ConsumableHeroList"));

            list = MyUIManager.Instance.UI_Control.ShowUI(UIConfig.ui_ConsumableHeroList) as UIConsumableHerolist;
            list.SetGoodsInfo(MyGoodsManager.Instance.Get(1));
            PlayerLoop.Wait(0.5f);
            Do("click ui_ConsumableHeroList/Content/Item1");
            // Equipping goods 1 on the same hero replaces the sword in its slot.
            Assert.True(PlayerLoop.WaitUntil(() => MyGoodsManager.Instance.Get(1).HeroID == 2, 10f));
            Assert.Equal(0, sword.HeroID);     // the sword it replaces comes off
        }

        [Fact]
        public void TheAttributeRulesGiveStrengthenUpgradeSuitAndHeroValues()
        {
            MyAttributesManager attributes = MyAttributesManager.Instance;
            GoodsConfig sword = MyGoodsManager.Instance.GetGoodsConfig(1002);
            AttributePairs pairs = new AttributePairs();
            // GetStrengthenValues returns true and fills pairs for config 1002 at +3.
            Assert.True(attributes.GetStrengthenValues(sword, 3, pairs));
            Assert.Equal(140, pairs.attributes[2]);         // 50 + the blue +3 bonus 90
            Assert.Equal(14, pairs.attributes[7]);
            Assert.False(attributes.GetStrengthenValues(sword, 6, pairs));     // past the last level: base values
            Assert.Equal(50, pairs.attributes[2]);
            // There is no strengthen node for level 12, orange, +6.
            Assert.Null(attributes.GetStrengthenNode(12, GoodsColor.Orange, 6));

            Assert.Equal(1200, attributes.GetGoodsUpgradeConfig(GoodsColor.Purple, 3).num);
            // The purple upgrade table has no entry for star 6, so the lookup returns null.
            Assert.Null(attributes.GetGoodsUpgradeConfig(GoodsColor.Purple, 6));
            GoodsNode node = MyGoodsManager.Instance.Get(2);
            Assert.Equal(154, node.FinalAttrs.attributes[2]);   // 140 x1.1 for two stars
            node.Star = 5;
            // SetBaseDirty makes FinalAttrs recompute from the new star count: 140 becomes 196 at
            // five stars, which is 140 × 1.4.
            node.SetBaseDirty();
            Assert.Equal(196, node.FinalAttrs.attributes[2]);

            HeroInfo hero = MyHeroManager.Instance.getHeroInfo(1);
            int suitId, suitNum;
            // With only the sword's piece of suit 1 worn, hero 1 counts one piece.
            attributes.CheckHeroSuit(hero, out suitId, out suitNum);
            Assert.Equal(1, suitId);
            Assert.Equal(1, suitNum);
            // One piece reaches no suit config; moving goods 2 into the first slot gives two
            // pieces and the two-piece config.
            Assert.Null(attributes.GetCurrentSuitConfig(hero));
            hero.heroData.equips[0].id = 2;
            Assert.Equal(2, attributes.GetCurrentSuitConfig(hero).suit_num);
            GoodsConfig crown = MyGoodsManager.Instance.GetGoodsConfig(1004);
            crown.suit_id = 2;                                  // a piece of another suit counts for its own
            hero.heroData.equips[2].id = 4;
            attributes.CheckHeroSuit(hero, out suitId, out suitNum);
            // The crown and slot are restored before asserting, so the later checks run on the
            // original data.
            crown.suit_id = 0;
            hero.heroData.equips[2].id = 0;
            Assert.Equal(1, suitId);
            Assert.Equal(2, suitNum);
            // The two-piece line, which is reached, uses the first format; the three-piece line,
            // which is not, uses the second.
            Assert.Equal("[2件： 生命+200]\n(3件： 物理攻击+40 暴击+2%)\n", GameUtility.GetSuitPropDesc(node, hero, "[{0}]", "({0})"));

            Assert.Equal(1200, hero.FinalAttrs.attributes[(int)AttributeID.Hp]);   // the server's stats
            Assert.Equal(1560, MyGoodsManager.Instance.Get(3).FinalAttrs.attributes[1]);
            // SetEquipDirty makes EquipAttrs sum the worn goods again: 1560 from goods 3 and 196
            // from the five-star sword.
            hero.SetEquipDirty();
            Assert.Equal(1560, hero.EquipAttrs.attributes[1]);
            Assert.Equal(196, hero.EquipAttrs.attributes[2]);
            Assert.Equal(700, MyHeroManager.Instance.getHeroInfo(3).FinalAttrs.attributes[1]);   // not owned: its config
        }
    }
}
