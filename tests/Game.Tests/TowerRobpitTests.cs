/*
 * Drives the tower, chest, robpit, task, daily activity and rank features against the local game
 * server. Some steps click through screens with Do; others call the network controllers directly.
 * The constructor connects, loads the hero list and zeroes the player's money and exp, so every
 * amount checked later comes from replies. After each request the test waits on the server log
 * before its next step. Refusals are pushed directly as replies, to check that their notices
 * appear and that state is left as it was. The robpit manager's fight flag, kept challenge reply
 * and cooldown are read by both the challenge test and the refusal test.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The tower and chest screens, driven as a player does, and the robpit, task, daily activity and rank requests,
    // called as the code offers them, against the game server stand-in on a free loopback port.
    [Collection("Engine")]
    public class TowerRobpitTests : GameServerTest
    {
        /// <summary>
        /// A singleton, so this is the same instance the reply handlers change.
        /// </summary>
        readonly MyRobpitManager robpit = mySingleton<MyRobpitManager>.Instance;

        /// <summary>
        /// strict: true goes to the base. The hero list is then awaited until hero 2's data is
        /// there, because the tower formation picks that hero.
        /// </summary>
        public TowerRobpitTests() : base(strict: true)
        {
            Connect();
            net.heroController.GetHeroList();
            Assert.True(PlayerLoop.WaitUntil(() => MyHeroManager.Instance.getHeroInfo(2).heroData != null, 10f), ServerLog);
            // The id is fixed at 10001. Coin, exp and gold start at zero, so any total checked
            // later reflects only what the replies gave.
            player.id = 10001;
            player.coin = player.exp = player.gold = 0;
        }

        // a request: its tos as the stand-in logged it, then its reply handled (the busy banner closed)
        void Request(Action send, string sent)
        {
            // Waiting on the server log after each call keeps the requests in the order in which
            // the assertions read them.
            send();
            UntilServer(sent);
        }

        void OpenTower()
        {
            MyUIManager.Instance.UI_Control.ShowUI(UIConfig.ui_Tower);
            // The guard's name appears only after the team reply, so the screen is filled when
            // this returns.
            Until(() => Shows("ui_Tower", "守塔人"));
        }

        [Fact]
        public void TheTowerShowsItsFloorAndGuardsAndItsChestAndResetOpenAndAskAgain()
        {
            OpenTower();
            string tower = PlayerLoop.Screen("ui_Tower");
            Assert.Contains("TextStage  \"第3层\"", tower);
            Assert.Contains("TextTeam  \"守关战队：守塔人 Lv.12 战力3500\"", tower);
            Assert.Contains("ButtonChest  [click]", tower);
            // Opening the tower asked for the team of floor 3, the same floor the battle manager
            // holds.
            Assert.Contains("recv 14001 m_tower_team_tos {\"stage\":3}", ServerLog);
            Assert.Equal(3, MyBattleManager.Instance.TowerStage);

            Do("click ui_Tower/ButtonChest");
            Until(() => PlayerLoop.Find("ui_AwardPanel") != null);
            string awards = PlayerLoop.Screen("ui_AwardPanel");
            Assert.Contains("UIAwardItems/Icon  sprite:awardsmall_towercoin", awards);
            Assert.Contains("UIAwardItems/Count  \"x20\"", awards);
            Assert.Contains("UIAwardItems#2/Count  \"x1\"", awards);
            // After the chest reply, coin is 150 from zero.
            Assert.Equal(150, player.coin);
            Do("click ui_AwardPanel/ButtonOk");
            // Split returns one part more than the number of matches, so 3 parts means the second
            // 14002 request has arrived, and 4 parts (below) the third.
            Until(() => ServerLog.Split("recv 14002").Length == 3);     // the tower asks again when back on top

            Request(() => Do("click ui_Tower/ButtonReset"), "recv 14006");
            Until(() => ServerLog.Split("recv 14002").Length == 4);
            // After the reset reply, gold is 4950.
            Assert.Equal(4950, player.gold);
        }

        [Fact]
        public void ChallengeEntersTheFloorWithTheChosenTeamAndTheResultCarriesTheAttributeCheck()
        {
            OpenTower();
            // Challenge, then the first cell of the hero list, then enter. The hero sent in the
            // formation is hero 2, the one the constructor waited for.
            Do("click ui_Tower/ButtonChallenge", "click Heroes/Item1", "click ui_Embattle/ButtonEnter");
            Until(() => Application.loadedLevel == MyBattleManager.BattleScene);
            Assert.Contains("recv 14003 m_tower_enter_tos {\"battle_type\":4,\"dungeon_id\":9101,\"formation\":{\"type\":4,\"heroid\":[2]}}", ServerLog);
            Assert.Equal(BattleType.Tower, MyBattleManager.Instance.battleType);
            Assert.Equal("试炼之塔", MyBattleManager.Instance.GetCurrentDungeon().name);

            Hero hero = GameObject.Find("Hero0").GetComponent<Hero>();
            // Hero 2's hp goes to 700, while the check reports 1200 as its hp before, so the two
            // lists differ.
            hero.Hp = 700;
            Hero monster = new GameObject("Monster").AddComponent<Hero>();
            monster.id = 101;
            // Group 2 puts the monster into mon_list instead of hero_list.
            monster.group = 2;
            monster.Hp = 500;
            monster.Mp = 30;
            // Result 1 is a win here: the success screen opens and the floor goes from 3 to 4.
            net.towerController.SendBattleResult(new List<Hero> { hero, monster }, 1);
            Until(() => PlayerLoop.Find("ui_BattleSucc") != null);
            Assert.Contains("recv 14004 m_tower_battle_info_tos {\"battle_result\":1,\"stage\":3,\"hero_list\":[{\"hero_id\":2,\"hp\":700,\"energy\":0}],"
                + "\"mon_list\":[{\"hero_id\":101,\"hp\":500,\"energy\":30}],\"attr_check\":{\"hero_id_list\":[2],\"att_before_list\":[110],"
                + "\"att_after_list\":[110],\"hp_before_list\":[1200],\"hp_after_list\":[700]}}", ServerLog);
            Assert.Equal(4, MyBattleManager.Instance.TowerStage);
            string succ = Screen("ui_BattleSucc");
            Assert.Contains("Heroes/Item0/Level  \"8\"", succ);               // the tower formation's
            Assert.Contains("Drops/Item0/Icon  sprite:Item1003", succ);
            Assert.Contains("TextExp  \"+180\"", succ);
            Assert.Contains("TextCoin  \"180\"", succ);
            // The coin shown as 180 on the success screen matches the player model.
            Assert.Equal(180, player.coin);
        }

        [Fact]
        public void TheChestScreenShowsTheBoxAndOpenGivesItsAwards()
        {
            MyUIManager.Instance.UI_Control.ShowUI(UIConfig.ui_Chest);
            // The wait ends once the box reply has filled in the free count.
            Until(() => Shows("ui_Chest", "免费次数：2"));
            Assert.Contains("TextCost  \"280\"", PlayerLoop.Screen("ui_Chest"));

            Do("click ui_Chest/ButtonOpen");
            Until(() => Shows("ui_AwardPanel", "\"x2\""));
            // Opening the chest leaves gold at 4720 and logs request 23010.
            Assert.Equal(4720, player.gold);
            Assert.Contains("recv 23010", ServerLog);
        }

        [Fact]
        public void RobpitRequestsCarryTheirArgumentsAndTheChallengeKeepsItsSeedAndCooldown()
        {
            control.RobpitController requests = net.robpitController;
            // Each call is checked against the exact tos body it must produce. RobpitOccupy(5, 2,
            // ...) sends pit_id 5 and tree_id 2.
            Request(() => requests.GetPitList(2), "recv 16001 m_robpit_pit_list_tos {\"tree_id\":2}");
            Request(() => requests.RobpitInfo(2, 5), "recv 16002 m_robpit_info_tos {\"tree_id\":2,\"pit_id\":5}");
            Request(() => requests.RobpitMyPit(), "recv 16003");
            Request(() => requests.RobpitOccupy(5, 2, new[] { 1, 2 }), "recv 16004 m_robpit_occupy_tos {\"pit_id\":5,\"tree_id\":2,\"hero_ids\":[1,2]}");
            Request(() => requests.RobpitChangeDefenders(new[] { 2 }), "recv 16007 m_robpit_change_defenders_tos {\"hero_ids\":[2]}");
            Request(() => requests.RobpitGiveup(), "recv 16008");
            // After giving up, coin is 260.
            Assert.Equal(260, player.coin);

            // The argument order is the reverse of RobpitOccupy: RobpitChallenge(2, 5, ...) takes
            // tree 2 first and pit 5 second.
            Request(() => requests.RobpitChallenge(2, 5, new[] { 1 }), "recv 16005 m_robpit_challenge_tos {\"pit_id\":5,\"tree_id\":2,\"hero_ids\":[1]}");
            Assert.True(robpit.IsFight);                        // no fight yet within challenge_cd
            // The seed from the challenge reply is kept on the manager.
            Assert.Equal(4242, robpit.robpitMess.seed);

            Hero hero = new GameObject("Hero").AddComponent<Hero>();
            hero.id = 1;
            hero.group = 1;
            hero.Hp = 900;
            // The 130 given here comes back as att_after, and hp 900 as hp_after. The before
            // values, 110 and 1200, are not set on this object.
            hero.heroFightInfo = new HeroFightInfo { heroData = new proto.p_hero { phy_att = 130 } };
            Request(() => requests.RobpitChallengeResult(1, new List<Hero> { hero }), "recv 16006 m_robpit_challenge_result_tos {\"battle_result\":1,\"check_sum\":1700204056,"
                + "\"attr_check\":{\"hero_id_list\":[1],\"att_before_list\":[110],\"att_after_list\":[130],\"hp_before_list\":[1200],\"hp_after_list\":[900]}}");
            // After the result reply, coin is 130.
            Assert.Equal(130, player.coin);

            // Only the start of the body is matched.
            Request(() => requests.RobpitChallenge(3, 1, new[] { 2 }), "recv 16005 m_robpit_challenge_tos {\"pit_id\":1,\"tree_id\":3");
            Assert.False(robpit.IsFight);                       // the result started the cooldown of 10 minutes
            // challenge_cd 10 times 60 gives 600 seconds. The lower bound of 598 allows up to two
            // seconds to pass since the result.
            Assert.InRange(robpit.getCD(), 598, 600);

            Assert.Equal(2, robpit.AwardsConfig[2, 1]);
            RobpitAwardContentConfig content = robpit.GetAwardContent(3, 2);
            Assert.Equal((int)MoneyType.gold, content.award_type);
            Assert.Equal(1.0, content.award_num_per_unit);
            // Entry (3, 2) pays gold at 1.0 per unit; entry (3, 1) pays 0.5.
            Assert.Equal(0.5, robpit.GetAwardContent(3, 1).award_num_per_unit);
            Assert.Equal(10, robpit.RobpitConfig.challenge_cd);
            Assert.Equal("经验树", robpit.getTreeType(1));
            Assert.Equal("宝石树", robpit.getTreeType(3));
            // A tree id with no type gives an empty string.
            Assert.Equal("", robpit.getTreeType(4));
        }

        [Fact]
        public void TaskDailyActivityAndRankRequestsCarryTheirArgumentsAndAwardsChangeThePlayer()
        {
            Request(() => net.taskController.GetTaskList(), "recv 15001");
            Request(() => net.taskController.FinishTask(7), "recv 15002 m_task_finish_tos {\"task_id\":7}");
            // From zero: finishing the task leaves exp at 170, finishing the activity leaves coin
            // at 120, and the activity award leaves gold at 5100.
            Assert.Equal(170, player.exp);
            Request(() => net.todolistController.GetList(), "recv 29001");
            Request(() => net.todolistController.Finish(3), "recv 29002 m_daily_activity_finish_tos {\"activity_id\":3}");
            Assert.Equal(120, player.coin);
            Request(() => net.todolistController.GetActivityState(), "recv 29004");
            Request(() => net.todolistController.GetActivityAward(), "recv 29005");
            Assert.Equal(5100, player.gold);
            // RankType.power is sent as rank_id 2.
            Request(() => net.rankInfoController.getRankList(proto.RankType.power), "recv 17001 m_rank_info_tos {\"rank_id\":2}");

            // Update pushes with empty bodies. Each wait ends once errors names the received
            // message together with its code.
            Push("m_task_update_toc", "{}", () => errors.ToString().Contains("recv 15003 m_task_update_toc"));
            Push("m_daily_activity_update_toc", "{}", () => errors.ToString().Contains("recv 29003 m_daily_activity_update_toc"));
        }

        [Fact]
        public void RefusedRepliesShowTheirNoticeAndChangeNothing()
        {
            OpenTower();
            // Pushed replies with results other than 1. Each must show its server notice in the
            // toast.
            Push("m_tower_enter_toc", "{\"result\":8,\"dungeon_id\":9101}", () => Shows("UITextTint", "材料不足"));
            Push("m_tower_info_toc", "{\"result\":2,\"stage\":9}", () => Shows("UITextTint", "操作失败"));
            // The refused info reply's stage 9 is ignored: both the screen and the battle manager
            // stay on floor 3.
            Assert.Contains("\"第3层\"", PlayerLoop.Screen("ui_Tower"));
            Assert.Equal(3, MyBattleManager.Instance.TowerStage);
            Push("m_tower_battle_info_toc", "{\"result\":3,\"stage\":9}", () => Shows("UITextTint", "金币不足"));
            Assert.Equal(3, MyBattleManager.Instance.TowerStage);
            // A refused battle result opens no success screen.
            Assert.Null(PlayerLoop.Find("ui_BattleSucc"));

            proto.m_robpit_challenge_toc kept = robpit.robpitMess;
            // Set by hand, so that the refusal's effect on the flag can be seen.
            robpit.IsFight = true;
            Push("m_robpit_challenge_toc", "{\"result\":6,\"seed\":1}", () => Shows("UITextTint", "次数已用完"));
            Assert.False(robpit.IsFight);
            // The earlier challenge reply stays in place; the refused one, with seed 1, replaces
            // nothing.
            Assert.Same(kept, robpit.robpitMess);
            Push("m_task_finish_toc", "{\"result\":9}", () => Shows("UITextTint", "已经领取过了"));
            Push("m_robpit_giveup_toc", "{\"result\":10}", () => Shows("UITextTint", "条件未达成"));
            // None of these refusals moved coin or exp from zero, and levels stays empty.
            Assert.Equal(0, player.coin + player.exp);
            Assert.Empty(levels);
        }
    }
}
