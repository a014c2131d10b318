/*
 * Exercises the arena screen and the screens it opens, checking screen text, the server log and
 * the arena manager. The constructor connects, loads the heroes and fixes the formations, VIP 0
 * and 5000 gold, then clears the arena state so that the first read asks the server. OpenArena
 * shows the screen and waits for a target's name. PushState pushes an arena state and waits until
 * one more 28001 reply has been handled and the screen shows the given text.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The arena screen and the screens it opens, driven as a player does, against the game server stand-in on a free
    // loopback port (its arena state: rank 1200, 2 of 5 times used, defenders 1 and 2, five targets).
    [Collection("Engine")]
    public class ArenaTests : GameServerTest
    {
        /// <summary>
        /// The constructor resets this singleton's state, dirty flag and Challenged, because the
        /// tests read all three.
        /// </summary>
        readonly MyArenaManager arena = mySingleton<MyArenaManager>.Instance;

        public ArenaTests() : base(strict: true)
        {
            Connect();
            net.heroController.GetHeroList();
            // On failure the server log becomes the assert message.
            Assert.True(PlayerLoop.WaitUntil(() => MyHeroManager.Instance.getHeroInfo(2).heroData != null, 10f), ServerLog);
            // Defenders 1 and 2 fill the first two of five slots, with zeros in the rest.
            MyHeroManager.Instance.SetHeroFormation(BattleType.ArenaDefend, new[] { 1, 2, 0, 0, 0 });
            MyHeroManager.Instance.SetHeroFormation(BattleType.ArenaChallenge, new int[0]);
            player.vip_level = 0;
            player.gold = 5000;
            arena.SetArenaState(null);      // as on entering the game: no state yet, asked when first read
            arena.SetDirty();
            // Cleared so that a test can tell whether its own challenge set it.
            arena.Challenged = false;
        }

        /// <summary>
        /// Hides the base's Screen so that calls without a path dump the arena screen.
        /// </summary>
        static new string Screen(string path = "ui_Arena")
        {
            return PlayerLoop.Screen(path);
        }

        // a state pushed, then handled by the client (its log) and shown
        void PushState(string state, string shown)
        {
            // Splitting the log on "recv 28001" yields one piece more than the number of handled
            // replies; the wait compares this count before and after the push. Every pushed state
            // keeps rank 1200 and defenders 1 and 2.
            int handled = errors.ToString().Split("recv 28001").Length;
            Push("m_arena_info_toc", "{\"arena_state\":{\"rank\":1200,\"defend_hero_ids\":[1,2]," + state + "}}",
                () => errors.ToString().Split("recv 28001").Length > handled && Shows("ui_Arena", shown));
        }

        void OpenArena()
        {
            MyUIManager.Instance.UI_Control.ShowUI(UIConfig.ui_Arena);
            // A target's name shows only once the targets have been drawn.
            Until(() => Shows("ui_Arena", "狂战士"));
        }

        [Fact]
        public void TheArenaShowsRankDefendersTargetsWithTheirHeroesAndTimesAndATargetsTip()
        {
            OpenArena();
            string screen = Screen();
            // With 2 of 5 times used, the counter reads 3/5. No cooldown is running, so there is
            // no TimeLeft panel.
            Assert.Contains("TextRank  \"1200\"", screen);
            Assert.Contains("Defenders/Item3/Label  \"剑士 Lv.10\"", screen);
            Assert.Contains("Defenders/Item4/Label  \"弓手 Lv.8\"", screen);
            Assert.Contains("TextScore  \"防守战力：3000\"", screen);
            Assert.Contains("ChallengeTargets/Item0/Name  \"第1100名 剑圣 Lv.21 战力3600\"", screen);
            Assert.Contains("ChallengeTargets/Item0/Heroes/Item1/Label  \"弓手 Lv.12\"", screen);
            Assert.Contains("TimesLeft  \"3/5\"", screen);
            Assert.Contains("VipTint  \"VIP3可清除挑战冷却时间\"", screen);
            Assert.Contains("ButtonChangeTargets  [click]", screen);
            Assert.DoesNotContain("TimeLeft", screen);
            // The state is asked once on opening, and defenders that are already set are not sent
            // again.
            Assert.Equal(1, Count("recv 28001"));
            Assert.Equal(0, Count("recv 28010"));

            // Clicking a target opens its tip with rank, streak, power and guild, and closing it
            // removes the instance.
            Do("click ChallengeTargets/Item2");
            string tip = Screen("PrefabArenaPlayerTip(Clone)");
            Assert.Contains("Name  \"Lv.23  赤焰\"", tip);
            Assert.Contains("Info  \"排名：1140  连胜：3  战力：3400  公会：星辰\"", tip);
            Assert.Contains("Heroes/Item0/Label  \"剑士 Lv.11\"", tip);      // by the heroes' order
            Assert.Contains("Heroes/Item1/Label  \"法师 Lv.13\"", tip);
            Do("click ButtonClose");
            Assert.Null(PlayerLoop.Find("PrefabArenaPlayerTip(Clone)"));
        }

        [Fact]
        public void WithoutDefendersTheStrongestAreSetAndChangingDefendersSendsTheTeam()
        {
            // With an empty defending formation, opening the arena picks the strongest heroes,
            // hero 2 then hero 1, and sends them once with 28010.
            MyHeroManager.Instance.SetHeroFormation(BattleType.ArenaDefend, new int[0]);
            OpenArena();
            Assert.Equal(1, Count("recv 28010 m_arena_change_defender_tos {\"hero_ids\":[2,1]}"));
            Assert.Equal(new[] { 2, 1 }, MyHeroManager.Instance.GetFormation(BattleType.ArenaDefend));

            // Deselecting heroes Item1 leaves hero 1 alone. The team [1] is sent, defence power
            // falls to 1000 and the archer's line disappears.
            Do("click ButtonChangeDefender", "click ui_Embattle/Heroes/Item1", "click ui_Embattle/ButtonEnter");
            Until(() => Shows("ui_Arena", "防守战力：1000"));
            Assert.Contains("recv 28010 m_arena_change_defender_tos {\"hero_ids\":[1]}", ServerLog);
            Assert.Null(PlayerLoop.Find("ui_Embattle"));
            Assert.DoesNotContain("弓手 Lv.8", Screen("ui_Arena/Defenders"));
            Assert.Equal(new[] { 1 }, MyHeroManager.Instance.GetFormation(BattleType.ArenaDefend));
        }

        [Fact]
        public void ChangeTargetsShowsTheNextOnesAndAsksForNewOnesWhenTheyRunOut()
        {
            OpenArena();
            // Ten targets ranked 1 to 10, written as JSON player objects.
            string targets = string.Join(",", Enumerable.Range(1, 10).Select(i => "{\"player_id\":" + i + ",\"nick\":\"P" + i + "\",\"rank\":" + i + "}"));
            PushState("\"arena_targets\":[" + targets + "]", "5/5");
            Assert.Contains("剑圣", Screen());         // the rank is the same: the shown targets stay

            // Each change shows the next five from the stored list, first 1 to 5 and then 6 to 10,
            // without any 28008 request.
            Do("click ButtonChangeTargets");
            Assert.Contains("Item4/Name  \"第5名 P5 Lv.0 战力0\"", Screen());
            Do("click ButtonChangeTargets");
            Assert.Contains("Item0/Name  \"第6名 P6 Lv.0 战力0\"", Screen());
            Assert.Equal(0, Count("recv 28008"));

            // Once the stored ten have all been shown, the next change sends 28008 and shows the
            // server's targets again.
            Do("click ButtonChangeTargets");
            Until(() => Shows("ui_Arena", "圣骑士"));
            Assert.Equal(1, Count("recv 28008"));
            Assert.Contains("Item4/Name  \"第1190名 风行者 Lv.20 战力2900\"", Screen());
        }

        [Fact]
        public void ChallengingATargetPicksATeamEntersTheArenaBattleAndWinShowsItsResult()
        {
            OpenArena();
            // Target Item2 is player 20003, and picking heroes Item1 sends a team of hero 2 only.
            Do("click ChallengeTargets/Item2", "click ButtonChallenge", "click ui_Embattle/Heroes/Item1", "click ui_Embattle/ButtonEnter");
            Until(() => Application.loadedLevel == MyBattleManager.BattleScene);
            Assert.Contains("recv 28002 m_arena_challenge_tos {\"target_id\":20003,\"hero_ids\":[2]}", ServerLog);
            Assert.Equal(BattleType.ArenaChallenge, MyBattleManager.Instance.battleType);
            Assert.Equal("竞技场", MyBattleManager.Instance.GetCurrentDungeon().name);
            Assert.Contains("UIBattleHero0/Level  \"8\"", Screen("UIBattleHeroList"));
            Assert.True(arena.Challenged);
            Assert.Equal(3, arena.TimesLeft);             // read again: the state is asked again
            // Reading TimesLeft after the challenge caused the second 28001.
            Until(() => Count("recv 28001") == 2);

            // A win ends the battle; the result goes out as battle_result 1 and the win screen
            // lists the hero at level 8.
            Assert.Equal("", Fight.End(1));
            UntilServer("recv 28003 m_arena_challenge_result_tos {\"battle_result\":1}");
            Until(() => Shows("ui_BattleSucc", "Heroes/Item0/Level  \"8\""));
        }

        [Fact]
        public void TheCooldownCountsDownToChallengesAndItsResetAsksTheStateAgain()
        {
            OpenArena();
            // The last challenge was 598 s ago and the cooldown is 10 minutes, which leaves 2 s.
            // The counter therefore shows 00:00:01 or 00:00:02, depending on when it is drawn.
            PushState("\"times\":3,\"challenge_time_reset_times\":1,\"last_challenge_time\":" + (ServerTime.Time - 598), "TimeLeft");
            string screen = Screen();
            Assert.Matches("Counter/NativeTextMesh  \"00:00:0[12]后可挑战\"", screen);
            Assert.Contains("TimeLeft/Cost  \"20\"", screen);
            // While the TimeLeft panel shows, the change-targets button is hidden; times 3 gives
            // 2/5.
            Assert.DoesNotContain("ButtonChangeTargets", screen);
            Assert.Contains("TimesLeft  \"2/5\"", screen);
            // Once the 2 s have passed, the panel goes and the change button returns.
            Until(() => Shows("ui_Arena", "ButtonChangeTargets"));
            Assert.DoesNotContain("TimeLeft", Screen());

            // With 10 gold against a cost of 20, the cost is drawn in red.
            player.gold = 10;
            PushState("\"times\":3,\"challenge_time_reset_times\":1,\"last_challenge_time\":" + ServerTime.Time, "TimeLeft");
            Assert.Contains("TimeLeft/Cost  \"20\" RGBA(1.000, 0.200, 0.200, 1.000)", Screen());
            Do("click ButtonTimeReset");
            Assert.Contains("\"是否花费20钻石清除挑战冷却时间？\"", Screen("ui_MessageBox"));
            Do("click ui_MessageBox/ButtonOk");
            // Confirming sends 28004 and asks the state again. Gold then reads 4990 although it
            // was set to 10 locally, so the reply sets it.
            Until(() => Count("recv 28001") == 2 && Shows("ui_Arena", "3/5"));
            Assert.Contains("recv 28004", ServerLog);
            Assert.Equal(4990, player.gold);
            Assert.Contains("ButtonChangeTargets", Screen());
        }

        [Fact]
        public void WithoutTimesTheResetShowsItsCostAndAsksTheStateAgain()
        {
            OpenArena();
            // All five times used shows 0/5, and the reset costs 200 here.
            PushState("\"times\":5,\"challenge_times_reset_times\":7", "0/5");
            Assert.Contains("TimeLeft_Notimes/Cost_Notimes  \"200\"", Screen());
            Assert.DoesNotContain("ButtonChangeTargets", Screen());
            // Confirming sends 28005, the state is asked again back to 3/5, and gold reads 4950
            // from the reply.
            Do("click ButtonTimesReset");
            Assert.Contains("\"今日挑战次数已用完，是否花费200钻石重置挑战次数？\"", Screen("ui_MessageBox"));
            Do("click ui_MessageBox/ButtonOk");
            Until(() => Count("recv 28001") == 2 && Shows("ui_Arena", "3/5"));
            Assert.Contains("recv 28005", ServerLog);
            Assert.Equal(4950, player.gold);
        }

        [Fact]
        public void RulesRankAndRecordsOpenFromTheArenaAndShowWhatTheyHold()
        {
            OpenArena();
            Do("click ButtonRules");
            Assert.Contains("\"每天可挑战5次，两次挑战需间隔10分钟；挑战胜利即与对手交换排名。\"", Screen("ui_ArenaIntro"));
            // A click on the popup mask closes the rules.
            Do("click UILayerMask_Popup/UIItem");
            Assert.Null(PlayerLoop.Find("ui_ArenaIntro"));

            Do("click ButtonRank");
            Until(() => Shows("ui_ArenaRank", "王者"));
            // The three top ranks are joined by newlines into one label.
            Assert.Contains("\"第1名 王者 Lv.60 战力9000\\n第2名 霸主 Lv.59 战力8500\\n第3名 传说 Lv.58 战力8000\"", Screen("ui_ArenaRank"));
            Do("click UILayerMask_Popup/UIItem", "click ButtonRecord");
            Until(() => Shows("ui_ArenaRecord", "剑圣"));
            // The expected times are built with the same GetDateTime from Unix seconds, so they
            // follow whatever conversion it applies.
            Assert.Contains("\"" + GameUtility.GetDateTime(1700000000).ToString("MM-dd HH:mm") + " 挑战剑圣胜利，排名1100\\n"
                + GameUtility.GetDateTime(1700003600).ToString("MM-dd HH:mm") + " 挑战狂战士失败，排名1100\"", Screen("ui_ArenaRecord"));
        }

        [Fact]
        public void RefusedArenaRepliesShowTheirNoticeAndChangeNothing()
        {
            OpenArena();
            // Each refused reply shows its own notice, and the push waits for it. The defender
            // change leaves the power and the formation as they were.
            Push("m_arena_change_defender_toc", "{\"result\":2,\"hero_ids\":[1]}", () => Shows("UITextTint", "操作失败"));
            Assert.Contains("防守战力：3000", Screen());
            Assert.Equal(new[] { 1, 2, 0, 0, 0 }, MyHeroManager.Instance.GetFormation(BattleType.ArenaDefend));
            // The refused change of targets ignores the rank 1 carried in its state.
            Push("m_arena_change_target_toc", "{\"result\":6,\"arena_state\":{\"rank\":1}}", () => Shows("UITextTint", "次数已用完"));
            Assert.Equal(1200, arena.Rank);
            Push("m_arena_challenge_time_reset_toc", "{\"result\":4}", () => Shows("UITextTint", "钻石不足"));
            Push("m_arena_challenge_times_reset_toc", "{\"result\":10}", () => Shows("UITextTint", "条件未达成"));
            Push("m_arena_challenge_toc", "{\"result\":5,\"dungeon_id\":9201}", () => Shows("UITextTint", "等级不足"));
            // No refusal asked for the state again, set Challenged or loaded a level.
            Assert.Equal(1, Count("recv 28001"));
            Assert.False(arena.Challenged);
            Assert.Empty(levels);
        }
    }
}
