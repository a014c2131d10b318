/*
 * Plays dungeon entry, battle, pause and result screens against the server, checking screens, the
 * server log, manager state and the loaded levels. The constructor connects, loads the heroes and
 * sets player level 10, exp 150 and coin 100, which the win screen's numbers start from.
 * OpenEndless opens the endless list and waits until the stage states of 25003 and 25006 are
 * drawn. Other tests enter the battle scene by pushing a dungeon-enter reply and waiting for that
 * scene to load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Battles and dungeons against the game server stand-in on a free loopback port, with the host's scenes:
    // the endless entry, team selection, the battle scene and its pause menu, the result screens, the battle pools.
    [Collection("Engine")]
    public class BattleTests : GameServerTest
    {
        public BattleTests()
        {
            Connect();
            net.heroController.GetHeroList();
            Assert.True(PlayerLoop.WaitUntil(() => MyHeroManager.Instance.getHeroInfo(2).heroData != null, 10f), ServerLog);
            // Fixed starting values: exp 150 plus the win's +30 is the 180 checked later.
            player.level = 10;
            player.exp = 150;
            player.coin = 100;
        }

        // the endless list with the server's state: 9001 passed and its chest opened, 9002 passed, 9003 not
        void OpenEndless()
        {
            Open(UIConfig.ui_Endless);
            Assert.True(Received("send 25003") && Received("send 25006"), ServerLog);   // not an earlier test's states
            PlayerLoop.WaitUntil(() => false, 0.5f);    // the replies, in real time
            // Stage 0 shows as passed once the replies have been drawn.
            Assert.True(PlayerLoop.WaitUntil(() => Shows("Stages/Item0", "已通关"), 10f), ServerLog);
        }

        [Fact]
        public void TheEndlessEntryShowsTheDungeonChallengeEntersWithTheChosenHeroesAndClaimOpensTheChest()
        {
            OpenEndless();
            string tiles = PlayerLoop.Screen("ui_Endless/Stages");
            // Stars grow per stage: stage 0 has one, stage 1 two and stage 2 three, and stage 2
            // uses the third picture.
            Assert.Contains("Item0/Stars[0]  \"★\"", tiles);
            Assert.DoesNotContain("Item0/Stars[1]", tiles);
            Assert.Contains("Item1/Stars[1]", tiles);
            Assert.DoesNotContain("Item1/Stars[2]", tiles);
            Assert.Contains("Item2/Stars[2]", tiles);
            Assert.Contains("Item2/Icon  sprite:endless_shot_3", tiles);
            Assert.DoesNotContain("Item1/Passed", tiles);

            Do("click Stages/Item2");
            string entry = PlayerLoop.Screen("ui_EndlessEntry");
            Assert.Contains("\"巨龙巢穴\"", entry);
            Assert.Contains("\"共5波敌人\"", entry);
            Assert.Contains("\"击败全部5波敌人，可获得30点战队经验\"", entry);
            Assert.Contains("TextCost  \"10\"", entry);
            Assert.Contains("MonsterList/Item3/Icon  sprite:103", entry);      // four monsters, the last stages' first
            Assert.DoesNotContain("MonsterList/Item4", entry);
            Assert.Contains("MonsterBoss/Icon  sprite:102", entry);
            Assert.Contains("DropsList/Item0/Count  \"10\"", entry);
            Assert.Contains("ButtonChallenge  [click]", entry);
            Assert.DoesNotContain("ButtonClaim", entry);
            Assert.DoesNotContain("Passed", entry);

            // Selecting heroes Item1 then Item0 counts 2 of 5 and enters with the heroes in
            // clicked order, [2,1], which is also stored as the Endless formation.
            Do("click ButtonChallenge", "click Heroes/Item1", "click Heroes/Item0");
            Assert.Contains("TextCount  \"2/5\"", PlayerLoop.Screen("ui_Embattle"));
            Do("click ui_Embattle/ButtonEnter");
            Assert.True(PlayerLoop.WaitUntil(() => Application.loadedLevel == MyBattleManager.BattleScene, 10f), ServerLog);
            Assert.Contains("recv 25001 m_dungeon_enter_tos {\"battle_type\":0,\"dungeon_id\":9003,\"formation\":{\"type\":0,\"heroid\":[2,1]}}", ServerLog);
            Assert.Equal(new[] { 2, 1 }, MyHeroManager.Instance.GetFormation(BattleType.Endless));
            Assert.Equal("巨龙巢穴", MyBattleManager.Instance.GetCurrentDungeon().name);

            // Back on the endless list after entering battle, stage 1's chest can now be claimed.
            MyUIManager.Instance.UI_Control.ShowUI(UIConfig.ui_Endless);
            Assert.True(PlayerLoop.WaitUntil(() => Shows("Stages/Item0", "已通关"), 10f), ServerLog);
            Do("click Stages/Item1");
            Assert.Contains("ButtonClaim  [click]", PlayerLoop.Screen("ui_EndlessEntry"));
            Do("click ButtonClaim");
            Assert.True(PlayerLoop.WaitUntil(() => Shows("ui_EndlessEntry", "\"已领取\""), 10f), ServerLog);
            // Claiming sends treasure 19002, marks the chest passed and removes the claim button.
            Assert.Contains("recv 25007 m_dungeon_treasure_open_tos {\"treasure_id\":19002}", ServerLog);
            Assert.Null(PlayerLoop.Find("ui_EndlessEntry/ButtonClaim"));
            Assert.Equal(UIDungeonChapterNodeState.Passed, MyDungeonManager.Instance.GetChestState(19002).state);
        }

        [Fact]
        public void RefusedRepliesAndAnEmptyTeamShowTheirNoticeAndChangeNothing()
        {
            // The empty Endless formation is what lets the entry below reach the empty-team
            // notice.
            MyHeroManager.Instance.SetHeroFormation(BattleType.Endless, new int[0]);
            OpenEndless();
            Do("click Stages/Item1");
            // A refused chest reply, result 9, keeps the claim button and leaves the chest at
            // Current.
            Push("m_dungeon_treasure_open_toc", "{\"result\":9,\"treasure_id\":19002}", () => Shows("UITextTint", "已经领取过了"));
            Assert.Contains("ButtonClaim  [click]", PlayerLoop.Screen("ui_EndlessEntry"));
            Assert.Equal(UIDungeonChapterNodeState.Current, MyDungeonManager.Instance.GetChestState(19002).state);

            // Entering with no hero shows a notice without sending 25001, and a refused enter
            // reply loads no level.
            Do("click Stages/Item2", "click ButtonChallenge", "click ui_Embattle/ButtonEnter");
            Assert.Contains("\"请至少选择一名英雄出战\"", PlayerLoop.Screen("UITextTint"));
            Assert.DoesNotContain("recv 25001", ServerLog);
            Push("m_dungeon_enter_toc", "{\"result\":8,\"dungeon_id\":9003}", () => Shows("UITextTint", "材料不足"));
            Assert.Empty(levels);
        }

        [Fact]
        public void TheBattleSceneHasAHeroAndAHudSlotPerHeroOfTheFormation()
        {
            // Slot 1 holds hero 1 and slot 2 holds hero 2; zeros are empty slots.
            MyHeroManager.Instance.SetHeroFormation(BattleType.Maze, new[] { 0, 1, 2, 0, 0 });
            Push("m_dungeon_enter_toc", "{\"battle_type\":1,\"dungeon_id\":9001}", () => Application.loadedLevel == MyBattleManager.BattleScene);

            Assert.Equal(BattleType.Maze, MyBattleManager.Instance.battleType);
            // Empty slots are skipped when naming, so Hero1 is hero id 2 in group 1, with 1200 HP
            // and no MP.
            Hero hero = GameObject.Find("Hero1").GetComponent<Hero>();
            Assert.Equal(2, hero.id);
            Assert.Equal(1, hero.group);
            Assert.Equal(1200, hero.Hp);
            Assert.Equal(0, hero.Mp);
            // Animation index 3 plays skill1.
            hero.PlayByIndex(3);
            Assert.Equal("skill1", hero.CurrentAnimation);
            // Hero 2's HUD slot shows icon, frame, level 8, full HP and empty MP. Only two slots
            // exist, and hero 1's slot has a second star.
            string slot = PlayerLoop.Screen("UIBattleHeroList/Container/UIBattleHero1");
            Assert.Contains("Icon  sprite:2", slot);
            Assert.Contains("Color  sprite:hero_icon_frame_2", slot);
            Assert.Contains("Level  \"8\"", slot);
            Assert.Contains("HpprogressBar  progress:1.00", slot);
            Assert.Contains("MpProgressBar  progress:0.00", slot);
            Assert.DoesNotContain("Stars[1]", slot);
            Assert.Contains("Stars[1]  sprite:star_on", PlayerLoop.Screen("UIBattleHero0"));
            Assert.Null(PlayerLoop.Find("UIBattleHero2"));
            Assert.NotNull(GameFactory.Instance);
            Assert.Same(MyUIManager.Instance.UI_Battles, GameObject.Find("UIGroupBattle").GetComponent<UIGroupBattle>());
        }

        [Fact]
        public void TheFightRunsTheClockUntilPausedFillsTheHeroesMpAndAReadyHeroUsesHisSkill()
        {
            MyHeroManager.Instance.SetHeroFormation(BattleType.Endless, new[] { 1, 2 });
            Push("m_dungeon_enter_toc", "{\"dungeon_id\":9003}", () => Application.loadedLevel == MyBattleManager.BattleScene);
            // After five seconds of play the timer reads 00:05 on wave 1 of 5, and hero 1's MP bar
            // is full.
            PlayerLoop.Wait(5f);
            string hud = Screen("UIRoot");
            Assert.Contains("Text_Timer  \"00:05\"", hud);
            Assert.Contains("Text_Stage  \"1/5\"", hud);
            Assert.Contains("UIBattleHero1/HpprogressBar  progress:1.00", hud);
            Assert.Contains("UIBattleHero1/MpProgressBar  progress:1.00", hud);

            // Clicking a ready hero's slot casts his skill, which spends all his MP.
            Assert.Equal("", PlayerLoop.Execute("click UIBattleHero0"));
            Hero hero = GameObject.Find("Hero0").GetComponent<Hero>();
            Assert.Equal("skill1", hero.CurrentAnimation);
            Assert.Equal(0, hero.Mp);

            // The pause menu stops the clock: two seconds later it still reads 00:05, and half a
            // second after resuming it reads 00:06.
            Open(UIConfig.ui_BattleMenu);
            PlayerLoop.Wait(2f);
            Assert.Contains("Text_Timer  \"00:05\"", Screen("UIGroupBattle"));
            Do("click ui_BattleMenu/ButtonResume");
            PlayerLoop.Wait(0.5f);
            Assert.Contains("Text_Timer  \"00:06\"", Screen("UIGroupBattle"));
        }

        [Fact]
        public void ThePauseMenuResumesTogglesTheSoundAndQuitsToTheMainSceneReportingTheFailedLevel()
        {
            // Resume and a click on the popup mask both call ResumeHandler and close the menu; a
            // destroyed Unity object compares equal to null.
            int resumed = 0;
            UIBattleMenu menu = Open<UIBattleMenu>(UIConfig.ui_BattleMenu);
            menu.ResumeHandler = () => resumed++;
            Do("click ui_BattleMenu/ButtonResume");
            Assert.True(menu == null);
            Open<UIBattleMenu>(UIConfig.ui_BattleMenu).ResumeHandler = () => resumed++;
            Do("click UIRoot/UILayerMask_Popup/UIItem");
            Assert.Equal(2, resumed);

            Open<UIBattleMenu>(UIConfig.ui_BattleMenu);
            // Sound starts on. A toggle mutes effects and sound and stores 1 in mute_sound, and a
            // second toggle stores 0.
            Assert.Contains("toggle:on", PlayerLoop.Screen("ui_BattleMenu/ButtonSound"));
            Do("click ui_BattleMenu/ButtonSound");
            Assert.True(MySoundManager.Instance.IsMuteSE && MySoundManager.Instance.IsMuteSound);
            Assert.Equal(1, PlayerPrefs.GetInt("mute_sound"));
            Do("click ui_BattleMenu/ButtonSound");
            Assert.False(MySoundManager.Instance.IsMuteSound);
            Assert.Equal(0, PlayerPrefs.GetInt("mute_sound"));

            MyBattleManager.Instance.DungeonId = 9002;
            MyBattleManager.Instance.battleType = BattleType.Endless;    // a maze battle's quit asks for its result instead
            // The analytics lines are read from the error stream, so it is swapped for a
            // StringWriter around the quit and restored in finally even if the click throws.
            TextWriter error = Console.Error;
            StringWriter analytics = new StringWriter();
            Console.SetError(analytics);
            try
            {
                Do("click ui_BattleMenu/ButtonQuit");
            }
            finally
            {
                Console.SetError(error);
            }
            // The quit reports dungeon 9002's failure with reason exit and loads level 2.
            Assert.Contains("DCLevels.fail level=骷髅墓穴(9002) reason=exit", analytics.ToString());
            Assert.Equal(new[] { 2 }, levels);
        }

        [Fact]
        public void WinShowsTheGainsTheMergedDropsAndTheHeroesExpAndContinueReturns()
        {
            Push("m_dungeon_enter_toc", "{\"dungeon_id\":9003}", () => Application.loadedLevel == MyBattleManager.BattleScene);
            // A win is sent to the server as battle_result 1.
            Assert.Equal("", Fight.End(1));
            UntilServer("recv 25002 m_dungeon_finish_tos {\"battle_result\":1}");
            Until(() => PlayerLoop.Find("ui_BattleSucc") != null);

            string succ = PlayerLoop.Screen("ui_BattleSucc");
            // Level stays 10 and exp rises by 30, from 150 to 180.
            Assert.Contains("TextLevel  \"Lv.10\"", succ);
            Assert.Contains("TextExp  \"+30\"", succ);
            Assert.Contains("TextCoin  \"60\"", succ);
            Assert.Contains("Drops/Item0/Icon  sprite:Item5001", succ);       // by goods, highest type first
            Assert.Contains("Drops/Item1/Icon  sprite:1", succ);
            Assert.Contains("Drops/Item2/Count  \"5\"", succ);
            Assert.Null(PlayerLoop.Find("ui_BattleSucc/Drops/Item3"));
            Assert.Contains("Heroes/Item0/ExpChange  \"Exp +70\"", succ);
            Assert.Contains("Heroes/Item1/ExpChange  \"Exp +1640\"", succ);     // 8 -> 9 takes the 1600 exp of green's level 8
            Assert.Contains("Heroes/Item0/ProgressBar  progress:0.40", succ);
            Assert.Equal(180, player.exp);
            Assert.Contains("recv 23001", ServerLog);                         // the backpack is asked again

            // Continue adds level 2 after the earlier 3.
            Do("click ui_BattleSucc/ButtonContinue");
            Assert.Equal(new[] { 3, 2 }, levels);
        }

        [Fact]
        public void DefeatShowsTwoTipPicturesForThePlayersLevelAndContinueReturns()
        {
            // A local web server on a free port serves the tip pictures from the web folder, and
            // the CDN URL is pointed at it.
            Stubs.WebServer web = new Stubs.WebServer(Path.Combine(AppContext.BaseDirectory, "web"), 0, serverLog);
            web.Start(0);
            try
            {
                URL.CDN_URL = "http://127.0.0.1:" + web.Port + "/cdn/";
                player.level = 4;     // the tips of level 1 (2 and 3), not those of levels 5 and 10
                Push("m_dungeon_finish_toc", "{\"battle_result\":0}", () => PlayerLoop.Find("ui_BattleFailed") != null);
                UIBattleFail fail = PlayerLoop.Find("ui_BattleFailed").GetComponent<UIBattleFail>();
                Assert.True(PlayerLoop.WaitUntil(() => fail.Left.sprite != null && fail.Right.sprite != null, 10f));
                // The pictures may land on either side; a sorted set makes the comparison
                // independent of order.
                Assert.Equal(new[] { "2", "3" }, new SortedSet<string> { fail.Left.sprite.name, fail.Right.sprite.name });
                // After three seconds the left picture is fully opaque.
                PlayerLoop.Wait(3f);
                Assert.Equal(1f, fail.Left.color.a, 2);
            }
            finally
            {
                // Stopped in finally so that the server is shut down even when an assert fails.
                web.Stop();
            }
            // Continue returns to level 2.
            Do("click ui_BattleFailed/ButtonContinue");
            Assert.Equal(new[] { 2 }, levels);
        }

        [Fact]
        public void GameFactoryTakesTextsAndBattleItemsFromTheirPoolsAndGivesThemBack()
        {
            // Instantiated from Resources and given one frame before Instance is read.
            UnityEngine.Object.Instantiate(Resources.Load("Battle/GameFactory"));
            PlayerLoop.Frame();
            GameFactory factory = GameFactory.Instance;
            // Two damage texts are pooled ahead of use.
            factory.CreateGameTextCache(GameText.Damage, 2);
            // Taking a text activates it under the factory, and giving it back deactivates it
            // under the pool. The next take returns that same object.
            GameObject text = factory.CreateGameText(GameText.Damage);
            Assert.True(text.activeSelf);
            Assert.Same(factory.transform, text.transform.parent);
            factory.DestroyGameText(text);
            Assert.False(text.activeSelf);
            Assert.Same(factory.pool.transform, text.transform.parent);
            Assert.Same(text, factory.CreateGameText(GameText.Damage));

            // A chest given back is taken again as the same object.
            GameObject chest = factory.CreateBattleItem(GameUtility.BattleItem.DropChest);
            factory.DestroyBattleItem(chest);
            Assert.Same(chest, factory.CreateBattleItem(GameUtility.BattleItem.DropChest));
            Assert.Equal(1, factory.pool.transform.childCount);     // the cache's other text
        }
    }
}
