/*
 * Gives the activity reply ids as int constants, each equal to the value of the PacketType member
 * of the matching name, so the two lists cannot drift apart. The casts are constant expressions,
 * so a changed PacketType value is picked up on the next build.
 */
using mypacket;

namespace Protocol
{
    /// <summary>The ids the activity models log their tocs with: those of their PacketType.</summary>
    public static class MSGID
    {
        /// <summary>
        /// The _toc suffix is only part of the name. The value is the packet type id itself, with
        /// no offset for the reply direction.
        /// </summary>
        public const int m_day_login_state_toc = (int)PacketType.Day_Login_State;
        public const int m_day_login_get_gift_toc = (int)PacketType.Day_Login_Get_Gift;
        public const int m_growth_fund_state_toc = (int)PacketType.Growth_Fund_State;
        public const int m_growth_fund_get_award_toc = (int)PacketType.Growth_Fund_Get_Award;
        public const int m_growth_fund_buy_toc = (int)PacketType.Growth_Fund_Buy;
        public const int m_login_award_state_toc = (int)PacketType.Login_Award_State;
        public const int m_login_award_get_toc = (int)PacketType.Login_Award_Get;
        public const int m_lucky_wheel_get_award_toc = (int)PacketType.Lucky_Wheel_Get_Award;
        public const int m_maze_state_toc = (int)PacketType.Maze_State;
        public const int m_maze_roll_toc = (int)PacketType.Maze_Roll;
        public const int m_maze_battle_toc = (int)PacketType.Maze_Battle;
        public const int m_maze_battle_result_toc = (int)PacketType.Maze_Battle_Result;
        public const int m_maze_treasure_open_toc = (int)PacketType.Maze_Treasure_Open;
        public const int m_maze_roll_times_buy_toc = (int)PacketType.Maze_Roll_Times_Buy;
        public const int m_maze_fail_times_buy_toc = (int)PacketType.Maze_Fail_Times_Buy;
        public const int m_maze_score_award_get_toc = (int)PacketType.Maze_Score_Award_Get;
        public const int m_rank_activity_state_toc = (int)PacketType.Rank_Activity_State;
        public const int m_rank_activity_get_rank_award_toc = (int)PacketType.Rank_Activity_Get_Rank_Award;
    }
}
