/*
 * Drives the lucky wheel and the maze through the client UI against the scripted server, checking
 * the screen text, the requests in the server log and the hero's position. The shared activity
 * singleton is reset and the main scene entered in the constructor before each test. OpenMaze and
 * At work as a pair: OpenMaze lays the cells out 100 apart on x, and At computes the hero's
 * expected spot from a cell number. State builds the maze state replies that move the hero, and
 * Spin lets a wheel's spin play out.
 */
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The lucky wheel and the maze, in the main scene of the host against the game server stand-in (wheel: no spin used,
    // 12 stars; maze: on the start cell, 120 points, 5 rolls, 3 lives; a roll gives 1).
    [Collection("Engine")]
    public class WheelMazeTests : GameServerTest
    {
        /// <summary>
        /// The singleton outlives each test, so any flag left set by one test is still set when the
        /// next constructor runs.
        /// </summary>
        readonly MyActivityManage activity = mySingleton<MyActivityManage>.Instance;

        public WheelMazeTests() : base(strict: true, realTime: true)
        {
            StartWeb();
            // Both flags are cleared first so that the Enter condition cannot already be true from
            // an earlier test; the wait then only ends once a fresh wheel state has opened the
            // wheel again.
            activity.OpenLucky = false;
            activity.SaveMazeBettle = false;
            Enter(() => activity.OpenLucky);
        }

        static GameObject LuckyDot
        {
            // This needs a UIExtraGroupButton in the scene whose container holds the
            // UIExtraLucky/Dot child; it reads the dot's own active flag, not whether the dot is
            // visible in the hierarchy.
            get { return UnityEngine.Object.FindObjectOfType<UIExtraGroupButton>().Container.Find("UIExtraLucky/Dot").gameObject; }
        }

        // a wheel turns on its real-time stopwatch: let it speed up, then run the frames of its slowing down
        static void Spin(int milliseconds)
        {
            Thread.Sleep(milliseconds);
            PlayerLoop.Wait(20f);
        }

        static string State(int pos, int finish)
        {
            // Only pos and finish vary; for example, State(3, 0) puts the hero on cell 3 with the
            // maze unfinished, keeping the 120 points, 5 rolls and 3 lives.
            return "{\"result\":1,\"maze_state\":[{\"pos\":" + pos + ",\"score\":120,\"remain_roll_times\":5,\"remail_fail_times\":3,\"finish\":" + finish + "}]}";
        }

        UICheckerboard OpenMaze()
        {
            UICheckerboard maze = MyUIManager.Instance.UI_Control.ShowUI(UIConfig.ui_CheckerBoard) as UICheckerboard;
            // Grid[i] sits at x = 100 * i, so Grid[0] is cell 1 and Grid[2] is cell 3.
            for (int i = 0; i < maze.Grid.Length; i++)
                maze.Grid[i].transform.localPosition = new Vector3(100f * i, 0f, 0f);
            // The remaining count label appears only after the maze state has been drawn, so
            // callers can read the board right away.
            Until(() => Screen("ui_CheckerBoard").Contains("剩余次数"));
            return maze;
        }

        // the hero stands on the cell (the cells lie 100 apart), shifted as on the first row going forward
        static void At(UICheckerboard maze, int cell)
        {
            // Cell 3 expects x = 100 * 2 + 1.909668 = 201.909668, with y -10.2049 and z 1, within
            // 0.01; the actual position is the failure message.
            Assert.True(Vector3.Distance(new Vector3(100f * (cell - 1) + 1.909668f, -10.2049f, 1f), maze.HeroContainer.transform.localPosition) < 0.01f,
                maze.HeroContainer.transform.localPosition.ToString());
        }

        [Fact]
        public void TheWheelShowsItsStateSpinsToTheSlotOfTheReplyAndClaimsAStarChest()
        {
            Do("click UIExtraGroupButton/ButtonOff");
            Assert.True(LuckyDot.activeSelf);
            Do("click UIExtraLucky");
            Until(() => Screen("ui_Thanksgiving").Contains("FreeText"));
            string wheel = Screen("ui_Thanksgiving");
            Assert.Contains("FreeText  \"今日免费次数：1/1\"", wheel);
            Assert.Contains("StarTotle  \"12\"", wheel);
            Assert.Contains("StartBtn/StarText  \"免费抽奖\"", wheel);
            Assert.Contains("UITime/NativeTextMesh  \"活动倒计时：", wheel);
            Assert.Contains("GoodsList[2]/Name  \"钻石\"", wheel);
            Assert.Contains("StarCont[1]  \"10\"", wheel);
            Assert.Contains("StarGoods[1]/Item0/Icon  sprite:Item6001", wheel);

            Do("click ui_Thanksgiving/StartBtn");
            // The turn request is checked only after the log holds a third 29008 entry.
            Until(() => Count("recv 29008") == 3);
            Assert.Contains("recv 29009 m_lucky_wheel_turn_tos", ServerLog);
            Spin(1600);
            UIThanksgiving ui = PlayerLoop.Find("ui_Thanksgiving").GetComponent<UIThanksgiving>();
            // The table must come to rest between 105 and 120 degrees, the slot of the reply, and
            // the award panel shows that slot's x20.
            Assert.InRange(ui.Table.transform.localEulerAngles.z, 105f, 120f);
            Assert.Contains("Count  \"x20\"", Screen("ui_AwardPanel"));
            Assert.Contains("recv 23001", ServerLog);

            Do("click ui_AwardPanel/ButtonOk");
            // A state with times 1 turns the free count to 0/1, so times counts spins used; the
            // start button then shows its paid price of 20 instead of the free text.
            Push("m_lucky_wheel_state_toc", "{\"result\":1,\"state\":[{\"times\":1,\"star\":13,\"end_time\":2000000000}]}");
            Until(() => Screen("ui_Thanksgiving").Contains("StarTotle  \"13\""));
            wheel = Screen("ui_Thanksgiving/StartBtn");
            Assert.Contains("Gold  \"20\"", wheel);
            Assert.Contains("GemText  \"抽奖\"", wheel);
            Assert.DoesNotContain("StarText", wheel);
            Assert.Contains("今日免费次数：0/1", Screen("ui_Thanksgiving"));

            // Button index 1 sends id 2, so claim ids are one more than the button index.
            Do("click ui_Thanksgiving/GetAwardBtn[1]");
            Until(() => Screen().Contains("ui_AwardPanel"));
            Assert.Contains("recv 29010 m_lucky_wheel_get_award_tos {\"id\":2}", ServerLog);
            Assert.Contains("Icon  sprite:Item6001", Screen("ui_AwardPanel"));
            Assert.Contains("Count  \"x50\"", Screen("ui_AwardPanel"));
        }

        [Fact]
        public void TheLuckyRedDotFollowsTheStateAndARefusedSpinOrClaimShowsItsNotice()
        {
            Assert.True(mySingleton<MyTrackPointManager>.Instance.IsOn(TrackPointType.Lucky));
            // An empty state list closes the wheel, and the red dot that was on goes off with it.
            Push("m_lucky_wheel_state_toc", "{\"state\":[]}");
            Until(() => !activity.OpenLucky);
            Do("click UIExtraGroupButton/ButtonOff");
            Assert.False(LuckyDot.activeSelf);
            Push("m_lucky_wheel_get_award_toc", "{}", () => PlayerInfo.Instance.gold == 4980);     // claimed with the wheel closed

            MyUIManager.Instance.UI_Control.ShowUI(UIConfig.ui_Thanksgiving);
            Until(() => Screen("ui_Thanksgiving").Contains("FreeText"));
            Push("m_lucky_wheel_turn_toc", "{\"result\":4}");
            Until(() => Tint == "钻石不足");
            // A refused spin must not turn the table: with no wait before the frames, the angle
            // stays at 0.
            Spin(0);
            Assert.Equal(0f, PlayerLoop.Find("ui_Thanksgiving").GetComponent<UIThanksgiving>().Table.transform.localEulerAngles.z);
            Push("m_lucky_wheel_get_award_toc", "{\"result\":10}");
            Until(() => Tint == "条件未达成");
            // An empty screen string means no award panel was opened for the refused claim.
            Assert.Equal("", Screen("ui_AwardPanel"));
        }

        [Fact]
        public void TheMazeShowsItsStateRollsTheHeroOnAndTheChestMoveHealAndStartCellsAct()
        {
            UICheckerboard maze = OpenMaze();
            string board = Screen("ui_CheckerBoard");
            Assert.Contains("Score  \"积分：120\"", board);
            Assert.Contains("ProgBar  progress:0.17", board);
            Assert.Contains("Health/Icon[2]  sprite:star_on", board);
            Assert.Contains("BuyTimesBtn/GoldTime  \"20\"", board);
            Assert.Contains("AwardList[1]/Body  sprite:chest_close", board);
            Assert.DoesNotContain("AwardList[0]/Body", board);        // reached: its effect plays
            Assert.Contains("ScoreTree[3]  \"600\"", board);
            Assert.Contains("Grid[0]/Icon  sprite:maze_1", board);
            Assert.Contains("Grid[17]/Icon  sprite:maze_50", board);
            Assert.Contains("Grid[2]/Chest(Clone)/Body  sprite:chest_close", board);
            // The hero is spawned after the board is drawn, so its position is checked only once a
            // Hero exists.
            Until(() => maze.HeroContainer.GetComponentInChildren<Hero>() != null);
            At(maze, 1);

            Do("click ui_CheckerBoard/StartBtn");
            Assert.Contains("recv 32002 m_maze_roll_tos", ServerLog);
            Spin(700);
            // The extra wait lets the hero walk one cell before its position is checked.
            Do("click ui_CheckerBoard/Table/TableMask", "wait 2");
            At(maze, 2);
            Assert.Contains("TipsDesc  \"遭遇哥布林，击败它们才能继续前进\"", Screen("ui_CheckerBoard/Tips"));

            Push("m_maze_state_toc", State(3, 0));
            Until(() => Screen("ui_CheckerBoard/Tips").Contains("发现一个宝箱"));
            At(maze, 3);
            Do("click ui_CheckerBoard/Tips/TipsMask");
            // The chest's body is gone while the tip is closed and is back after the chest opens.
            Assert.DoesNotContain("Body", Screen("ui_CheckerBoard/Grid[2]"));
            Do("click ui_CheckerBoard/Grid[2]/Chest(Clone)/UIItem", "wait 1");
            Until(() => Screen().Contains("ui_AwardPanel"));
            Assert.Contains("recv 32005 m_maze_treasure_open_tos", ServerLog);
            Assert.Contains("Icon  sprite:Item6001", Screen("ui_AwardPanel"));
            Assert.Contains("Count  \"x500\"", Screen("ui_AwardPanel"));
            Assert.Contains("Grid[2]/Chest(Clone)/Body", Screen("ui_CheckerBoard"));
            Do("click ui_AwardPanel/ButtonOk");

            Push("m_maze_state_toc", State(5, 0));
            Until(() => Screen("ui_CheckerBoard/Tips").Contains("传送阵将你向前传送2格"));
            Do("click ui_CheckerBoard/Tips/TipsMask", "wait 3");
            // The teleport moves the hero 2 cells forward from cell 5, so it lands on cell 7.
            At(maze, 7);
            Assert.Contains("发现一个宝箱，点击打开它", Screen("ui_CheckerBoard/Tips"));

            foreach (int cell in new[] { 4, 1 })
            {
                // The count is taken before each push, so the check afterwards sees only the one
                // state request that closing this cell's tip sends.
                int states = Count("recv 32001");
                Push("m_maze_state_toc", State(cell, 0));
                Until(() => Screen("ui_CheckerBoard/Tips").Contains(cell == 4 ? "恢复1点生命" : "回到起点"));
                Do("click ui_CheckerBoard/Tips/TipsMask");
                Until(() => Count("recv 32001") == states + 1);
            }
        }

        [Fact]
        public void AMazeBattlePicksATeamEntersTheBattleAndItsResultIsShownOnLeavingAndOnReturning()
        {
            // With an empty saved team, picking Item1 alone makes the request carry hero 2.
            MyHeroManager.Instance.SetHeroFormation(BattleType.Maze, new int[0]);
            OpenMaze();
            Push("m_maze_state_toc", State(2, 0));
            Until(() => Screen("ui_CheckerBoard/Tips").Contains("哥布林"));
            Do("click ui_CheckerBoard/Tips/TipsMask", "click Heroes/Item1", "click ui_Embattle/ButtonEnter");
            Until(() => Application.loadedLevel == MyBattleManager.BattleScene);
            Assert.Contains("recv 32003 m_maze_battle_tos {\"hero_ids\":[2]}", ServerLog);
            Assert.Equal(BattleType.Maze, MyBattleManager.Instance.battleType);
            Assert.NotNull(GameObject.Find("Hero0"));

            MyUIManager.Instance.UI_Control.ShowUI(UIConfig.ui_BattleMenu);
            Do("click ui_BattleMenu/ButtonQuit");
            Until(() => Screen().Contains("ui_BattleSucc"));
            Assert.Contains("recv 32004 m_maze_battle_result_tos {\"seed\":12345,\"timestamp\":1700000000}", ServerLog);
            Assert.Contains("TextExp  \"+30\"", Screen("ui_BattleSucc"));
            // The success panel is shown while still in the battle scene; only Continue loads
            // level 2.
            Assert.Equal(MyBattleManager.BattleScene, Application.loadedLevel);
            Do("click ui_BattleSucc/ButtonContinue");
            Until(() => Application.loadedLevel == 2);

            int states = Count("recv 32001");
            MyUIManager.Instance.UI_Control.ShowUI(UIConfig.ui_CheckerBoard);
            Until(() => Screen("ui_CheckerBoard").Contains("剩余次数：4"));
            // Reopening the board after the battle shows 4 rolls but sends no state request, so
            // the board uses the state it already holds.
            Assert.Equal(states, Count("recv 32001"));
            Assert.False(activity.SaveMazeBettle);

            // Substring(1) drops the state's opening brace so battle_result is spliced in as the
            // first field of the same object.
            Push("m_maze_battle_result_toc", "{\"battle_result\":0," + State(2, 1).Substring(1));
            Until(() => Screen().Contains("ui_BattleFailed"));
            Do("click ui_BattleFailed/ButtonContinue");
            Until(() => PlayerLoop.Find("ui_BattleFailed") == null);
            MyUIManager.Instance.UI_Control.ShowUI(UIConfig.ui_CheckerBoard);
            // A failed result pushed while away is kept and shown as a tip when the board opens
            // again.
            Until(() => Screen("ui_CheckerBoard/Tips").Contains("挑战失败"));
        }

        [Fact]
        public void OutOfRollsOrLivesAsksToBuyScoreChestsClaimOnceAndRefusalsShowTheirNotice()
        {
            OpenMaze();
            Push("m_maze_roll_toc", "{\"result\":103}");
            Until(() => Screen().Contains("是否花费20钻石购买掷骰次数"));
            Do("click ui_MessageBox/ButtonOk");
            Until(() => Count("recv 32006") == 1);
            Push("m_maze_roll_toc", "{\"result\":102}");
            Until(() => Screen().Contains("当前剩余3点生命，是否花费20钻石恢复生命"));
            Do("click ui_MessageBox/ButtonOk");
            Until(() => Count("recv 32007") == 1);

            // The unreached chest at index 1 sends nothing; only index 0 claims, with award id 1.
            Do("click ui_CheckerBoard/AwardList[1]/UIItem", "wait 2", "click ui_CheckerBoard/AwardList[0]/UIItem", "wait 2");
            Until(() => Screen().Contains("ui_AwardPanel"));
            Assert.Contains("recv 32008 m_maze_score_award_get_tos {\"award_id\":1}", ServerLog);
            Assert.Equal(1, Count("recv 32008"));
            Assert.Contains("Title  \"宝箱奖励\"", Screen("ui_AwardPanel"));
            Assert.Contains("Icon  sprite:Item5001", Screen("ui_AwardPanel"));
            Assert.Contains("AwardList[0]/Body  sprite:chest_open", Screen("ui_CheckerBoard"));
            // Opening a claimed chest again shows its award without a second claim request.
            Do("click ui_AwardPanel/ButtonOk", "click ui_CheckerBoard/AwardList[0]/UIItem");
            Assert.Contains("Icon  sprite:Item5001", Screen("ui_AwardPanel"));
            Assert.Equal(1, Count("recv 32008"));
            Do("click ui_AwardPanel/ButtonOk");

            Push("m_maze_state_toc", "{\"result\":101}");
            // A state with result 101 closes the maze before the refusal replies are pushed.
            Until(() => !activity.OpenMaze);
            foreach (string toc in new[] { "m_maze_roll_toc", "m_maze_roll_times_buy_toc", "m_maze_fail_times_buy_toc", "m_maze_score_award_get_toc" })
            {
                // The notice text is cleared first so the wait needs the notice from this push,
                // not the one left by the last push.
                MyUIManager.Instance.UI_TextTint.Text.text = "";
                Push(toc, "{\"result\":9}");
                Until(() => Tint == "已经领取过了");
            }
            foreach (string toc in new[] { "m_maze_battle_toc", "m_maze_battle_result_toc", "m_maze_treasure_open_toc" })
            {
                int states = Count("recv 32001");
                Push(toc, "{\"result\":6}");
                // These refusals each show their notice and also send exactly one new state
                // request.
                Until(() => Tint == "次数已用完" && Count("recv 32001") == states + 1);
                MyUIManager.Instance.UI_TextTint.Text.text = "";
            }
            // The maze is open again at the end, even though the 101 state had closed it.
            Assert.True(activity.OpenMaze);
        }
    }
}
