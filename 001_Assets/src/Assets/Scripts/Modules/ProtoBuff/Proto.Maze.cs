/*
 * Declares the maze messages. t_maze_state holds a position, a score, a list of award ids, two
 * remaining-count ints and a finish flag. It arrives as a list in the state, battle-result,
 * treasure, roll-times and fail-times replies. m_maze_battle_toc carries seed and timestamp, and
 * those two values are the only fields of m_maze_battle_result_tos. Replies that declare fields
 * start with an int result at field 1.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
    [ProtoContract]
    public partial class t_maze_state : Extensible
    {
        [ProtoMember(1)] public int pos;
        [ProtoMember(2)] public int score;
        /// <summary>
        /// Award ids keep their wire order, and the list type does not reject duplicates.
        /// </summary>
        [ProtoMember(3)] public List<int> award_got_list = new List<int>();
        [ProtoMember(4)] public int remain_roll_times;
        /// <summary>
        /// remain_roll_times and remail_fail_times are independent counters at fields 4 and 5, and
        /// each has its own buy message below (roll_times_buy and fail_times_buy).
        /// </summary>
        [ProtoMember(5)] public int remail_fail_times;
        /// <summary>
        /// finish is an int, not a bool, so 0 and an absent field read the same.
        /// </summary>
        [ProtoMember(6)] public int finish;
    }
    [ProtoContract] public partial class m_maze_state_tos : Extensible { }
    [ProtoContract]
    public partial class m_maze_state_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        /// <summary>
        /// maze_state is a list even though t_maze_state describes a single state. An empty list
        /// means none was sent, so check Count before taking element 0.
        /// </summary>
        [ProtoMember(2)] public List<t_maze_state> maze_state = new List<t_maze_state>();
    }
    [ProtoContract] public partial class m_maze_roll_tos : Extensible { }
    [ProtoContract]
    public partial class m_maze_roll_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public int num;
    }
    [ProtoContract]
    public partial class m_maze_battle_tos : Extensible
    {
        /// <summary>
        /// The chosen hero ids, each written as its own field-1 entry in list order.
        /// </summary>
        [ProtoMember(1)] public List<int> hero_ids = new List<int>();
    }
    [ProtoContract]
    public partial class m_maze_battle_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public int dungeon_id;
        /// <summary>
        /// seed and timestamp are fields 3 and 4 here but fields 1 and 2 in
        /// m_maze_battle_result_tos, so copy them by name.
        /// </summary>
        [ProtoMember(3)] public int seed;
        [ProtoMember(4)] public int timestamp;
    }
    [ProtoContract]
    public partial class m_maze_battle_result_tos : Extensible
    {
        [ProtoMember(1)] public int seed;
        [ProtoMember(2)] public int timestamp;
    }
    [ProtoContract]
    public partial class m_maze_battle_result_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        /// <summary>
        /// battle_result is a separate int from result, and each defaults to 0 when absent.
        /// </summary>
        [ProtoMember(2)] public int battle_result;
        [ProtoMember(3)] public List<t_maze_state> maze_state = new List<t_maze_state>();
        [ProtoMember(4)] public List<p_player> player_change = new List<p_player>();
    }
    [ProtoContract] public partial class m_maze_treasure_open_tos : Extensible { }
    [ProtoContract]
    public partial class m_maze_treasure_open_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        /// <summary>
        /// The goods list and the updated maze_state list are carried together, and each may be
        /// empty independently of the other.
        /// </summary>
        [ProtoMember(2)] public List<p_goods_type_list> goods_type_list = new List<p_goods_type_list>();
        [ProtoMember(3)] public List<t_maze_state> maze_state = new List<t_maze_state>();
        [ProtoMember(4)] public List<p_player> player_change = new List<p_player>();
    }
    [ProtoContract] public partial class m_maze_roll_times_buy_tos : Extensible { }
    [ProtoContract]
    public partial class m_maze_roll_times_buy_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<t_maze_state> maze_state = new List<t_maze_state>();
        [ProtoMember(3)] public List<p_player> player_change = new List<p_player>();
    }
    [ProtoContract] public partial class m_maze_fail_times_buy_tos : Extensible { }
    [ProtoContract]
    public partial class m_maze_fail_times_buy_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<t_maze_state> maze_state = new List<t_maze_state>();
        [ProtoMember(3)] public List<p_player> player_change = new List<p_player>();
    }
    [ProtoContract]
    public partial class m_maze_score_award_get_tos : Extensible
    {
        /// <summary>
        /// m_maze_score_award_get_toc repeats award_id at field 2, after result.
        /// </summary>
        [ProtoMember(1)] public int award_id;
    }
    [ProtoContract]
    public partial class m_maze_score_award_get_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public int award_id;
        [ProtoMember(3)] public List<p_player> player_change = new List<p_player>();
    }
}
