/*
 * Drives the hero screens, handbook pages, skill requests and hero cards through the UI against
 * the test game server, and checks what each screen shows and which requests reach the server. The
 * constructor connects, asks for the player, hero list and backpack goods, and blocks until all
 * three replies have been applied, so every test starts from the same heroes and goods. Tests act
 * through path-addressed clicks (`Do`), read screen dumps (`Screen`) and inject server replies
 * (`Push`). `Received` and `Back` are the shared synchronisation points. `Dispose` undoes the one
 * hero that a card test adds, because a later test expects that hero to be absent.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Heroes, handbook, skills and hero cards against the game server stand-in, with the heroes and goods asked as
    // after entering the game; screens open as the host's `open` does, `back` is the host's (the top bar's) back button.
    [Collection("Engine")]
    public class HeroesTests : GameServerTest
    {
        /// <summary>
        /// Path prefix of the hero details panel; every details lookup and click is built as this
        /// prefix plus a child path.
        /// </summary>
        const string Details = "ui_Heroes/Details/";
        /// <summary>
        /// Path prefix of the equipment chooser that opens when a slot on the details panel is
        /// clicked.
        /// </summary>
        const string Equips = "ui_Heroes/Equips/";

        /// <summary>
        /// Runs before every test: it connects, then fires the three list requests and waits until
        /// the player reply, goods 12 and hero 1's data have all arrived.
        /// </summary>
        public HeroesTests()
        {
            Connect();
            // Zeroing the level first makes `player.level == 10` in the wait below a sign that the
            // player reply has really arrived. Without it, a level left over from an earlier test
            // would end the wait at once.
            player.level = 0;
            net.playerController.GetPlayerInfo();       // level 10: the blacksmith's features are open
            net.heroController.GetHeroList();
            net.goodsController.GetGoodsList(GoodsLocation.Backpack);
            // Each of the three clauses waits on one of the three requests above. The wait fails
            // the test after 10 seconds.
            Assert.True(PlayerLoop.WaitUntil(() => MyGoodsManager.Instance.Get(12) != null && MyHeroManager.Instance.getHeroInfo(1).heroData != null
                && player.level == 10, 10f));
        }

        public override void Dispose()
        {
            // The failing-reply test asserts that hero 3 has no data. Clearing it here keeps that
            // true after the card test has recruited him.
            MyHeroManager.Instance.getHeroInfo(3).heroData = null;     // a card recruited him
            base.Dispose();
        }

        // the server received the request and every request of its id is answered and handled
        void Received(string line)
        {
            // The id is the second space-separated word: for "recv 20004 m_hero_equip_tos …" it is
            // "20004".
            string id = line.Split(' ')[1];
            Assert.True(PlayerLoop.WaitUntil(() => ServerLog.Contains(line), 10f), ServerLog);
            // Splitting on a marker gives one more piece than the marker has occurrences, and both
            // sides gain the same one. One "recv 20004" and one "send 20004" split into 2 pieces
            // each, so the wait ends once every received request of that id has a reply and the
            // top tint is hidden again.
            Assert.True(PlayerLoop.WaitUntil(() => ServerLog.Split("send " + id).Length >= ServerLog.Split("recv " + id).Length
                && !MyUIManager.Instance.UI_TopTint.gameObject.activeSelf, 10f), ServerLog);
            PlayerLoop.Wait(0.5f);
        }

        static void Back()
        {
            // Presses the host's back button and expects an empty reply, the same success check
            // `Run` uses in the login tests.
            Assert.Equal("", Program.Back(""));
            PlayerLoop.Wait(0.5f);
        }

        [Fact]
        public void TheHeroDetailsShowTheHeroAndASlotChoosesComparesAndEquipsItsEquipment()
        {
            Open(UIConfig.ui_Heroes);
            string details = Screen(Details);
            Assert.Contains("Text_HeroName  \"剑士\"", details);
            Assert.Contains("Text_Level  \"10\"", details);
            Assert.Contains("Text_Exp  \"50/300\"", details);
            Assert.Contains("Text_Score  \"1000\"", details);
            // 8 of the 40 needed stones gives the 0.20 asserted for the progress bar on the next
            // line.
            Assert.Contains("Text_Stones  \"8/40\"", details);      // soul stones owned / needed for the third star
            Assert.Contains("StoneProgress  progress:0.20", details);
            Assert.Contains("Stars[1]  sprite:star_on", details);
            Assert.Contains("Stars[2]  sprite:star_off", details);
            Assert.Contains("HeroType  sprite:hero_type_1", details);
            Assert.Contains("HeroEquips[1]/Icon/Icon  sprite:Item1003", details);
            // Slot 0 holds no weapon yet, so it has no icon child; the next click opens the
            // chooser for that empty slot.
            Assert.Null(PlayerLoop.Find(Details + "HeroEquips[0]/Icon"));

            Do("click " + Details + "HeroEquips[0]/UIItem");
            string list = Screen(Equips + "EquipList");
            Assert.Contains("Item0/Icon/Icon  sprite:Item1002", list);
            Assert.Contains("Item0/Tint  \"推荐\"", list);          // the best weapon not worn
            Assert.Contains("Item1/Icon/Icon  sprite:Item1001", list);
            Assert.DoesNotContain("Item1/Tint", list);
            Assert.Null(PlayerLoop.Find(Equips + "DetailContainer"));   // an empty slot, nothing chosen

            Do("click " + Equips + "EquipList/Item0");
            string detail = Screen(Equips + "DetailContainer");
            Assert.Contains("EquipName  \"龙牙剑\"", detail);
            Assert.Contains("物理攻击+154", detail);
            Assert.Contains("<color=#888888>2件： 生命+200</color>", detail);
            // The action button of the chosen item's menu equips it. The next lines wait for the
            // slot effect and then for the equip request to be answered.
            Do("click ui_Heroes/MenuListEquip/UIItem_Action");
            Until(() => PlayerLoop.Find(Details + "HeroEquips[0]/hero_equipon") != null);     // the slot's effect, a second long
            // The request names hero 1 and the goods picked from the list. `Received` also waits
            // until its reply has been handled before the screen is read again.
            Received("recv 20004 m_hero_equip_tos {\"hero_id\":1,\"goods_id\":2}");
            Assert.Contains("HeroEquips[0]/Icon/Icon  sprite:Item1002", Screen(Details));
            // The same suit line was grey (#888888) before equipping and is green once the piece
            // is worn.
            Assert.Contains("<color=#00ff00>2件： 生命+200</color>", Screen(Equips + "DetailContainer/Property"));   // the suit now worn
            // Worn equipment leaves the chooser list.
            Assert.DoesNotContain("Item1002", Screen(Equips + "EquipList"));
            // The equip menu closes after equipping.
            Assert.Null(PlayerLoop.Find("ui_Heroes/MenuListEquip"));
        }

        [Fact]
        public void TheChooserTabsFilterByCareerAndOwnerAndListComposableAndUnownedTypes()
        {
            Open(UIConfig.ui_Heroes);
            Do("click " + Details + "HeroEquips[1]/UIItem");             // his armour is worn: the composable type only
            // 12 fragments against 10 needed is why this row carries the composable tag on the
            // next line.
            Assert.Contains("Item0/Text  \"12/10\"", Screen(Equips + "EquipList"));
            Assert.Contains("Item0/FragmentTag  \"可合成\"", Screen(Equips + "EquipList"));
            Assert.Contains("EquipName  \"龙鳞甲\"", Screen(Equips + "DetailContainer"));
            Do("click " + Equips + "EquipList/Item0");
            // Clicking the composable type shows the not-owned notice, and no equip menu opens for
            // it.
            Assert.Contains("FragmentObject  \"尚未拥有\"", Screen(Equips + "DetailContainer"));
            Assert.Null(PlayerLoop.Find("ui_Heroes/MenuListEquip"));

            // Each command runs in order: first the hero list switches to the archer, then his
            // weapon slot opens.
            Do("click ui_Heroes/HeroList/Item1", "click " + Details + "HeroEquips[0]/UIItem");    // the archer
            Assert.Contains("Item1/Icon/Icon  sprite:Item1001", Screen(Equips + "EquipList"));
            Do("click " + Equips + "TabButton/toggleBtns[1]/uiItem");    // swords fit swordsmen only
            Assert.Null(PlayerLoop.Find(Equips + "EquipList/Item0"));
            // Switches to his armour slot and to tab 0, where armour worn by another hero is
            // listed with that hero's name.
            Do("click " + Details + "HeroEquips[1]/UIItem", "click " + Equips + "TabButton/toggleBtns[0]/uiItem");
            Assert.Contains("Item0/Text  \"剑士\"", Screen(Equips + "EquipList"));   // worn by another hero
            Do("click " + Equips + "TabButton/toggleBtns[2]/uiItem");    // no armour is his own
            Assert.Null(PlayerLoop.Find(Equips + "EquipList/Item0"));

            // Injects a goods list holding 3 fragments of type 2004. The third slot's chooser then
            // shows that type masked as not owned.
            Push("m_goods_get_goods_list_toc", "{\"goods_info\":[{\"id\":7,\"goods_tid\":2004,\"num\":3,\"star\":1}]}");
            Do("click " + Details + "HeroEquips[2]/UIItem", "click " + Equips + "TabButton/toggleBtns[0]/uiItem");
            Assert.Contains("Item0/Mask  \"未拥有\"", Screen(Equips + "EquipList"));   // 3 of 20 fragments: not composable
        }

        [Fact]
        public void TheBlacksmithButtonsOpenTheBlacksmithOnTheirTabWithThatEquipment()
        {
            Open(UIConfig.ui_Heroes);
            // The upgrade button in the armour's detail opens the blacksmith with tab 1 on and
            // that armour in its upgrade container.
            Do("click " + Details + "HeroEquips[1]/UIItem", "click " + Equips + "DetailContainer/EquipObject/Buttons/ButtonUpgrade");
            Assert.Contains("toggleBtns[1]  toggle:on", Screen("ui_Blacksmith/TabButton"));
            Assert.Contains("EquipName  \"龙鳞甲\"", Screen("ui_Blacksmith/Upgrade/Container"));
            Back();
            Assert.Null(PlayerLoop.Find("ui_Blacksmith"));

            Open(UIConfig.ui_Handbook);
            // From the handbook, the resolve button on a hero row opens the blacksmith on tab 2
            // with that equipment instead.
            Do("click ui_Handbook/Equips/Item1", "click ui_Handbook_Equip/Content_Heroes/Item0/ButtonResolve");
            Assert.Contains("toggleBtns[2]  toggle:on", Screen("ui_Blacksmith/TabButton"));
            Assert.Contains("EquipName  \"龙牙剑\"", Screen("ui_Blacksmith/Resolve/Container"));
        }

        [Fact]
        public void TheHeroPageShowsTheHeroAndItsGainTabAndBackReturnsPageByPage()
        {
            Open(UIConfig.ui_Heroes);
            // The details panel's handbook button opens the hero's own page over the heroes
            // screen.
            Do("click " + Details + "Btn_Handbook");
            string page = Screen("ui_Handbook_Hero");
            Assert.Contains("HeroName  \"剑士\"", page);
            Assert.Contains("Ravity  sprite:goods_tag_3", page);
            Assert.Contains("Stars[1]  sprite:star_on", page);
            Assert.Contains("Intros  \"剑士的介绍\\n\"", page);
            Assert.Contains("物理攻击: 110", page);
            // Item0 is already the second skill, and the missing Item3 on the next lines confirms
            // that only three skills are listed.
            Assert.Contains("Content_Skills/Item0/SkillName  \"旋风斩\"", page);    // the skills after the first
            Assert.Contains("Content_Skills/Item2/SkillIcon  sprite:s103", page);
            Assert.Null(PlayerLoop.Find("ui_Handbook_Hero/Content_Skills/Item3"));
            Assert.Contains("Content_Dungeons/Item0/DungeonName  \"哥布林营地\"", page);   // it drops his soul stones

            // The gain button moves the page to tab 1. The first Back only returns it to tab 0,
            // and the second Back closes the page.
            Do("click ui_Handbook_Hero/ButtonGainStones");
            Assert.Contains("toggleBtns[1]  toggle:on", Screen("ui_Handbook_Hero/TabButton"));
            Back();
            Assert.Contains("toggleBtns[0]  toggle:on", Screen("ui_Handbook_Hero/TabButton"));
            Back();
            Assert.Null(PlayerLoop.Find("ui_Handbook_Hero"));
            // After the page closes, the top screen of the current layer, the heroes screen, must
            // be active again.
            Assert.True(MyUIManager.Instance.UI_Control.CurrentLayer.GetTop().IsActived);    // the heroes again

            Open(UIConfig.ui_Handbook);      // the catalogue: an unowned hero
            // Item2 of the handbook's hero list is a hero the player does not own. His page lists
            // the arena as a way to get him and reports no dungeon drop.
            Do("click ui_Handbook/Heroes/Item2");
            Assert.Contains("HeroName  \"法师\"", Screen("ui_Handbook_Hero"));
            Assert.Contains("Content_Ways/Item0/ObjectArena  \"竞技场\"", Screen("ui_Handbook_Hero"));
            Assert.Contains("NullDrop  \"该物品无法通过副本获得\"", Screen("ui_Handbook_Hero"));
            Back();
            Back();

            // The add-stones button opens the hero page directly on tab 1.
            Do("click " + Details + "Btn_AddStones");
            Assert.Contains("toggleBtns[1]  toggle:on", Screen("ui_Handbook_Hero/TabButton"));
        }

        [Fact]
        public void TheEquipmentPageShowsPropertiesSuitHeroesOwnedAndWhereItComesFrom()
        {
            Open(UIConfig.ui_Backpack);
            // From the backpack, an item's right-hand detail button leads to the equipment's
            // handbook page.
            Do("click ui_Backpack/Content/Item1", "click ui_Backpack/Detail/ButotnRight");
            string page = Screen("ui_Handbook_Equip");
            Assert.Contains("EquipName  \"龙牙剑\"", page);
            Assert.Contains("Property  \"物理攻击+50\\n暴击+5%\\n\"", page);
            Assert.Contains("SuitProperty  \"2件： 生命+200\\n3件： 物理攻击+40 暴击+2%\\n\"", page);
            Assert.Contains("EquipSuitable  \"力量型英雄\\n\"", page);
            Assert.Contains("Content_Heroes/Item0/TextName  \"龙牙剑 +3\"", page);
            Assert.Contains("Content_Dungeons/Item0/DungeonName  \"巨龙巢穴\"", page);
            Assert.Contains("Content_Ways/Item0/ObjectChest  \"宝箱\"", page);

            // The first way opens the chest screen in Layer2. Two Backs are needed: one closes the
            // chest and one closes the page.
            Do("click ui_Handbook_Equip/GainContent/Content_Ways/Item0");
            Assert.NotNull(PlayerLoop.Find("UIRoot/UIControl/Layer2/ui_Chest"));
            Back();
            Back();
            Assert.Null(PlayerLoop.Find("ui_Handbook_Equip"));

            Open(UIConfig.ui_Handbook);      // armour: from its fragments' dungeons
            Do("click ui_Handbook/Equips/Item2");
            page = Screen("ui_Handbook_Equip");
            // The armour page lists its wearer by hero icon and, for drops, the dungeons of its
            // fragments, marked with the fragment tag.
            Assert.Contains("Content_Heroes/Item0/HeroIcon  sprite:1", page);      // worn by the swordsman
            Assert.Contains("FragmentIcon/Icon  sprite:Item1003", page);
            Assert.Contains("Content_Dungeons/Item0/DungeonName  \"骷髅墓穴\"", page);
            Assert.Contains("Content_Dungeons/Item1/Icon/CornerMask/FragmentTag  sprite:fragment_tag", page);
            Assert.Contains("Content_Ways/Item1/ObjectTower  \"爬塔\"", page);
            Back();
            Do("click ui_Handbook/Equips/Item4");
            // Item4 of the handbook is equipment that no dungeon drops.
            Assert.Contains("NullDrop  \"该物品无法通过副本获得\"", Screen("ui_Handbook_Equip"));
        }

        [Fact]
        public void UpgradingASkillAndBuyingASkillPointApplyTheirReplies()
        {
            // The skill points are set locally first. After the upgrade reply they drop by one to
            // 9, and the reply also sets battle force and gold.
            PlayerInfo.Instance.skill_point = 10;
            net.skillController.UpgradeHeroSkill(1, 101);
            Received("recv 20008 m_hero_upgrade_skill_tos {\"hero_id\":1,\"skill_id\":101}");
            Assert.Equal(9, PlayerInfo.Instance.skill_point);
            Assert.Equal(1100, MyHeroManager.Instance.getHeroInfo(1).heroData.battle_force);
            Assert.Equal(4000, PlayerInfo.Instance.gold);

            net.skillController.BuyHeroSkillPoint();
            Received("recv 20009 m_hero_buy_skill_point_tos");
            // Buying a point replaces the count with the reply's value, 20, not 10 plus one, and
            // sets coin to 50.
            Assert.Equal(20, PlayerInfo.Instance.skill_point);
            Assert.Equal(50, PlayerInfo.Instance.coin);
        }

        [Fact]
        public void HeroCardsInTheBackpackAreUsedWhenTheHeroesOpenAndShowTheHeroOrItsSoulStones()
        {
            // Two hero cards are injected into the backpack: goods 20 (type 5303, a hero not yet
            // owned) and goods 21 (type 5301).
            Push("m_goods_get_goods_list_toc", "{\"goods_info\":[{\"id\":20,\"goods_tid\":5303,\"num\":1,\"star\":1},{\"id\":21,\"goods_tid\":5301,\"num\":1,\"star\":1}]}");
            Open(UIConfig.ui_Backpack);
            Do("click ui_Backpack/Content/Item0", "click ui_Backpack/Detail/ButotnRight");     // use: the recruiting screen
            // Using the first card sends it by goods id and type, and hero 3 gains data once the
            // reply is applied.
            Received("recv 20007 m_hero_use_card_tos {\"goods_id\":20,\"goods_tid\":5303}");
            Assert.Contains("Title  \"获得新英雄\"", Screen("ui_CardAcquired"));
            Assert.True(PlayerLoop.Find("ui_CardAcquired/HeroContainer").activeSelf);
            Assert.NotNull(MyHeroManager.Instance.getHeroInfo(3).heroData);

            // The title button moves to the next card. Because that hero is owned, the card
            // becomes soul stones and the title goes away.
            Do("click ui_CardAcquired/Title/Button");       // the next card: the swordsman is owned
            Received("recv 20007 m_hero_use_card_tos {\"goods_id\":21,\"goods_tid\":5301}");
            Assert.Contains("StoneDesc  \"已拥有该英雄，自动转化为10个灵魂石\"", Screen("ui_CardAcquired"));
            Assert.Null(PlayerLoop.Find("ui_CardAcquired/Title"));

            Do("click ui_CardAcquired/UIItem");       // a tap closes the soul stones
            Received("recv 23009 ");       // closed: is a chest free?
            Assert.Null(PlayerLoop.Find("ui_CardAcquired"));
            // The recruited hero appears in the heroes list at level 1.
            Assert.Contains("Item2/Name  \"Lv.1 法师\"", Screen("ui_Heroes/HeroList"));
        }

        [Fact]
        public void FailingSkillAndCardRepliesShowTheirNoticeAndChangeNothing()
        {
            PlayerInfo.Instance.skill_point = 10;
            // Each pushed failure with a non-zero result shows its notice in the tint. Skill
            // points stay at the 10 set above because the failed replies are not applied.
            Push("m_hero_upgrade_skill_toc", "{\"result\":5,\"skill_point\":0}");
            Assert.Contains("等级不足", Tint);
            Push("m_hero_buy_skill_point_toc", "{\"result\":4,\"skill_point\":0}");
            Assert.Contains("钻石不足", Tint);
            Assert.Equal(10, PlayerInfo.Instance.skill_point);

            // A failed card reply must not create hero 3. This holds only because `Dispose`
            // cleared him after the card test.
            Push("m_hero_use_card_toc", "{\"result\":8,\"hero\":{\"id\":3,\"hero_tid\":3}}");
            Assert.Contains("材料不足", Tint);
            Assert.Null(MyHeroManager.Instance.getHeroInfo(3).heroData);
        }
    }
}
