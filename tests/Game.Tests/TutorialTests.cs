/*
 * Runs the strengthen, card, equipment and battle skill guides against the local game server,
 * starting with no guide done. The constructor clears the tutorial_1 to tutorial_8 preferences and
 * re-initialises the tutorial manager. It then logs in and loads heroes and goods, waiting for
 * goods 12 and hero 1, which the guides need. Tests click through screens, read each guide's mark
 * as "[guide]" text in the screen dumps, and check which triggers the manager reports as finished.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The guides against the game server stand-in, none done yet: the player's level goes from 0 to 10 (every feature
    // opens), heroes and goods are asked as after entering the game; screens open as the host's `open` does.
    [Collection("Engine")]
    public class TutorialTests : GameServerTest
    {
        /// <summary>
        /// The path of the strengthen button, used both for clicks and for the guide mark checks.
        /// </summary>
        const string Strength = "ui_Blacksmith/Strengthen/Container/Available/Button_Strength";
        readonly MyTutorialManager tutorials = MyTutorialManager.Instance;

        public TutorialTests()
        {
            // Cleared before Initialize runs, so the manager starts with none of these keys
            // present.
            for (int i = 1; i <= 8; i++)
                PlayerPrefs.DeleteKey("tutorial_" + i);
            tutorials.Initialize();
            Connect();
            Login();
            net.heroController.GetHeroList();
            net.goodsController.GetGoodsList(GoodsLocation.Backpack);
            // Goods 12 is the equipment the strengthen guide waits for. Hero 1 is the hero the
            // equipment guide equips.
            Until(() => MyGoodsManager.Instance.Get(12) != null && MyHeroManager.Instance.getHeroInfo(1).heroData != null);
        }

        public override void Dispose()
        {
            MyHeroManager.Instance.getHeroInfo(3).heroData = null;     // a card recruited him
            base.Dispose();
        }

        void Login()
        {
            // Reset so that the wait below ends only when the info reply sets level 10.
            player.level = 0;
            net.playerController.GetPlayerInfo();
            Until(() => player.level == 10);
        }

        void OpenStrengthen()
        {
            Open(UIConfig.ui_Blacksmith);
            // Selects the equipment in the list's Item2 cell.
            Do("click ui_Blacksmith/Strengthen/EquipListPanel/EquipList/Item2");
        }

        void Strengthen(int times)
        {
            Do("click " + Strength);
            // Counts every 23003 request so far. Strengthen(2) after Strengthen(1) therefore waits
            // for the second request, and Strengthen(3) for the third.
            UntilServer("recv 23003 ", times);
        }

        [Fact]
        public void TheStrengthenGuideMarksItsButtonForThreeClicksThenTheStarUpTabAndDoesNotComeBack()
        {
            OpenStrengthen();
            Assert.Contains("Button_Strength/Tutorial  [guide] 点击强化", Screen(Strength));
            Strengthen(1);
            // Trigger 1 is finished after the first click, even though the guide still shows a
            // further step.
            Assert.True(tutorials.IsFinishedTrigger(1));
            Assert.Contains("Button_Strength/Tutorial  [guide] 再强化一次", Screen(Strength));
            Strengthen(2);
            Strengthen(3);
            Assert.DoesNotContain("[guide]", Screen(Strength));
            // After three strengthens this guide ends and hands over to the star-up tab.
            Assert.Contains("toggleBtns[1]/uiItem/Tutorial  [guide] 装备升星在这里", Screen("ui_Blacksmith/TabButton"));
            Do("click ui_Blacksmith/TabButton/toggleBtns[1]/uiItem");
            Assert.DoesNotContain("[guide]", Screen("ui_Blacksmith"));

            Program.Back("");
            tutorials.Initialize();            // as at a new start
            // After going back, re-initialising and logging in again, the finished guides stay
            // hidden.
            Login();
            OpenStrengthen();
            Do("click ui_Blacksmith/TabButton/toggleBtns[1]/uiItem");
            Assert.DoesNotContain("[guide]", Screen("ui_Blacksmith"));
        }

        [Fact]
        public void TheCardGuideMarksItsButtonAndThenTheEquipmentGuideTheFirstCellAndTheEquipButton()
        {
            // After this goods list arrives, opening the heroes screen brings up the card screen
            // with its guide.
            Push("m_goods_get_goods_list_toc", "{\"goods_info\":[{\"id\":20,\"goods_tid\":5303,\"num\":1,\"star\":1}]}");
            Open(UIConfig.ui_Heroes);
            Until(() => Shows("ui_CardAcquired", "Button/Tutorial  [guide] 点击确定，获得英雄"));
            Do("click ui_CardAcquired/Title/Button");
            Until(() => PlayerLoop.Find("ui_CardAcquired") == null);
            // Closing the card screen finishes trigger 5, and the equipment guide picks up from
            // there.
            Assert.True(tutorials.IsFinishedTrigger(5));

            Do("click ui_Heroes/Details/HeroEquips[0]/UIItem");
            Assert.Contains("Item0/Tutorial  [guide] 选择一件装备", Screen("ui_Heroes/Equips/EquipList"));
            Do("click ui_Heroes/Equips/EquipList/Item0");
            Assert.Contains("UIItem_Action/Tutorial  [guide] 点击装备", Screen("ui_Heroes/MenuListEquip"));
            Do("click ui_Heroes/MenuListEquip/UIItem_Action");
            // The list's first cell holds goods 2, which is sent for hero 1.
            UntilServer("recv 20004 m_hero_equip_tos {\"hero_id\":1,\"goods_id\":2}");
            Assert.True(tutorials.IsFinishedTrigger(7));
            Assert.DoesNotContain("[guide]", Screen());
        }

        [Fact]
        public void AHeroWhoseSkillIsReadySendsItsTypeAndTheBarsGuideMarksTheHeroOfTheTutorialsType()
        {
            // A maze formation with heroes 1 and 2 in its second and third slots.
            MyHeroManager.Instance.SetHeroFormation(BattleType.Maze, new[] { 0, 1, 2, 0, 0 });
            // The pushed dungeon reply starts the fight, and the wait ends on the battle scene.
            Push("m_dungeon_enter_toc", "{\"battle_type\":1,\"dungeon_id\":9001}", () => Application.loadedLevel == MyBattleManager.BattleScene);
            PlayerLoop.Wait(5f);          // the fight makes the skills of the archer (type 2) and the swordsman (type 1) ready
            string bar = Screen("UIBattleHeroList");
            // Only the first bar entry gets the guide, although both heroes' skills are ready.
            Assert.Contains("UIBattleHero0/Tutorial  [guide] 点击英雄，释放技能", bar);
            Assert.DoesNotContain("UIBattleHero1/Tutorial", bar);
        }

        [Fact]
        public void AGuideWaitsForItsScreenAndItsItemsWithoutRepeatingADoneStepAndATriggerWithoutConfigIsDropped()
        {
            // An empty goods list removes goods 12, so the strengthen guide has no equipment to
            // point at.
            Push("m_goods_get_goods_list_toc", "{\"goods_info\":[]}", () => MyGoodsManager.Instance.Get(12) == null);
            Open(UIConfig.ui_Blacksmith);                           // no equipment: not yet
            Program.Back("");
            net.goodsController.GetGoodsList(GoodsLocation.Backpack);
            Until(() => MyGoodsManager.Instance.Get(12) != null);
            OpenStrengthen();
            Strengthen(1);
            Program.Back("");                                      // closed after the first step
            // Leaving in the middle of a guide removes its mark.
            Assert.Null(PlayerLoop.Find("Tutorial"));
            OpenStrengthen();
            // The reopened guide resumes at its second step and does not repeat the first.
            Assert.Contains("Button_Strength/Tutorial  [guide] 再强化一次", Screen(Strength));

            TutorialTrigger_UI trigger = tutorials.CreateTrigger<TutorialTrigger_UI>(TutorialTriggerType.UI);
            // There is no trigger config 99, so the manager drops this trigger once it is
            // registered.
            trigger.TriggerConfig = tutorials.GetTutorialTriggerConfig(99);
            tutorials.RegisterTrigger(trigger);
            PlayerLoop.Frame();
            // Unity's equality treats a destroyed object as null, which is what this checks after
            // one frame.
            Assert.True(trigger == null);
            Assert.Equal(3, tutorials.GetHeadTutorialConfig(4).id);   // the equipment guide follows the card's
            Assert.Null(tutorials.GetHeadTutorialConfig(99));
        }
    }
}
