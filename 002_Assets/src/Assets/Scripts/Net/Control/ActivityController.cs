/*
 * Maps each activity reply type to a new model that parses it, and sends the client's activity
 * requests through MyNetManager: seven-day login, growth fund, rank activity, login award, lucky
 * wheel and maze. Requests without arguments use the Send overload that takes only the packet
 * type; the others build a proto message carrying the given day or id. The last argument to Send
 * is false for the state queries other than GetDayLoginState, and true for every claim, purchase
 * and action.
 */
namespace control
{
    public class ActivityController : control.Controller
    {
        public ActivityController()
            : base(true)
        {
        }

        /// <summary>
        /// A fresh model is made for each reply, so this controller keeps no parsed state between
        /// replies.
        /// </summary>
        public override model.Model PaketMessageHandler(mypacket.PacketType eType)
        {
            // Twenty types are handled here; any other type falls through to the null return
            // below.
            switch (eType)
            {
                // Every request method below sends one of the types listed in this switch.
                case mypacket.PacketType.Day_Login_State:
                    return new model.DayLoginStateModel();
                case mypacket.PacketType.Day_Login_Get_Gift:
                    return new model.DayLoginGetGiftModel();
                case mypacket.PacketType.Growth_Fund_State:
                    return new model.GrowthFundStateModel();
                case mypacket.PacketType.Growth_Fund_Get_Award:
                    return new model.GrowthFundGetAwardModel();
                case mypacket.PacketType.Growth_Fund_Buy:
                    return new model.GrowthFundBuyModel();
                case mypacket.PacketType.Rank_Activity_State:
                    return new model.RankActivityStateModel();
                case mypacket.PacketType.Rank_Activity_Get_Rank_Award:
                    return new model.RankActivityGetAwardModel();
                case mypacket.PacketType.Login_Award_State:
                    return new model.LoginAwardStateModel();
                case mypacket.PacketType.Login_Award_Get:
                    return new model.LoginAwardGetModel();
                case mypacket.PacketType.Lucky_Wheel_State:
                    return new model.LuckyWheelStateModel();
                case mypacket.PacketType.Lucky_Wheel_Turn:
                    return new model.LuckyWheelTurnModel();
                case mypacket.PacketType.Lucky_Wheel_Get_Award:
                    return new model.LuckyWheelGetAwardModel();
                case mypacket.PacketType.Maze_State:
                    return new model.MazeStateModel();
                case mypacket.PacketType.Maze_Roll:
                    return new model.MazeRollModel();
                case mypacket.PacketType.Maze_Battle:
                    return new model.MazeBattleModel();
                case mypacket.PacketType.Maze_Battle_Result:
                    return new model.MazeBattleResultModel();
                case mypacket.PacketType.Maze_Treasure_Open:
                    return new model.MazeTreasureOpenModel();
                case mypacket.PacketType.Maze_Roll_Times_Buy:
                    return new model.MazeRollTimesBuyModel();
                case mypacket.PacketType.Maze_Fail_Times_Buy:
                    return new model.MazeFailTimesBuyModel();
                case mypacket.PacketType.Maze_Score_Award_Get:
                    return new model.MazeScoreAwardGetModel();
            }
            return null;
        }

        // 七日登录
        public void GetDayLoginState()
        {
            // Sent with no body; the packet type alone is the request.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Day_Login_State, true);
        }

        public void GetDayLoginGift(int day)
        {
            // The day is passed into the message as given, with no range check here.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Day_Login_Get_Gift, new proto.m_day_login_get_gift_tos { day = day }, true);
        }

        // 成长基金
        public void GetGrowthFundState()
        {
            // One of the state queries that pass false, unlike GetDayLoginState.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Growth_Fund_State, false);
        }

        public void GetGrowthFundAward(int award_id)
        {
            // award_id picks which growth fund award is claimed and is copied into the message
            // unchanged.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Growth_Fund_Get_Award, new proto.m_growth_fund_get_award_tos { award_id = award_id }, true);
        }

        public void GetGrowthBuy()
        {
            // The purchase carries no body; the packet type alone identifies it.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Growth_Fund_Buy, true);
        }

        // 排行活动
        public void GetRankState(int activity_id)
        {
            // The activity id is copied into the request's activity_id field, and the request is
            // sent as a state query with false.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Rank_Activity_State, new proto.m_rank_activity_state_tos { activity_id = activity_id }, false);
        }

        public void GetRankAward(int award_id)
        {
            // Sent with true, like the other claims.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Rank_Activity_Get_Rank_Award, new proto.m_rank_activity_get_rank_award_tos { award_id = award_id }, true);
        }

        // 登录奖励
        public void GetLoginAwardState()
        {
            // A state query with no body, sent with false.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Login_Award_State, false);
        }

        public void GetLoginAward(int day)
        {
            // The day goes into the message's day field as given.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Login_Award_Get, new proto.m_login_award_get_tos { day = day }, true);
        }

        // 幸运转盘
        public void GetLuckyState()
        {
            // A state query with no body, sent with false.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Lucky_Wheel_State, false);
        }

        public void GetLuckyTurn()
        {
            // A turn carries no body, so the packet type alone asks for it.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Lucky_Wheel_Turn, true);
        }

        public void GetLuckyAward(int id)
        {
            // The id is copied unchanged into the message's id field.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Lucky_Wheel_Get_Award, new proto.m_lucky_wheel_get_award_tos { id = id }, true);
        }

        // 迷宫
        public void MazeState()
        {
            // A state query with no body, sent with false.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Maze_State, false);
        }

        public void MazeRoll()
        {
            // A roll carries no body, so the packet type alone asks for it.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Maze_Roll, true);
        }

        public void MazeBattle()
        {
            proto.m_maze_battle_tos tos = new proto.m_maze_battle_tos();
            // hero_ids is filled from the formation MyHeroManager holds for BattleType.Maze at the
            // moment of sending, in the order GetFormation returns.
            tos.hero_ids.AddRange(mySingleton<MyHeroManager>.Instance.GetFormation(BattleType.Maze));
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Maze_Battle, tos, true);
        }

        // the maze battle's result is asked for with the battle's seed and time when the battle is left
        public void MazeBattleResult()
        {
            // The seed and time are read from MyActivityManage at send time, so whatever values it
            // holds then are the ones sent.
            MyActivityManage activity = mySingleton<MyActivityManage>.Instance;
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Maze_Battle_Result, new proto.m_maze_battle_result_tos { seed = activity.MazeSeed, timestamp = activity.MazeTime }, true);
        }

        public void MazeTreasureOpen()
        {
            // Opening a treasure carries no body, so the packet type alone asks for it.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Maze_Treasure_Open, true);
        }

        public void MazeRollTimesBuy()
        {
            // The two buys, of roll times and of fail times, differ only in packet type, and
            // neither carries a body.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Maze_Roll_Times_Buy, true);
        }

        public void MazeFailTimesBuy()
        {
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Maze_Fail_Times_Buy, true);
        }

        public void MazeScoreAwardGet(int award_id)
        {
            // award_id is copied unchanged into the message.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Maze_Score_Award_Get, new proto.m_maze_score_award_get_tos { award_id = award_id }, true);
        }
    }
}
