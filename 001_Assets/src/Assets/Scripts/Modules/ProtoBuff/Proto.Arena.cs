/*
 * Declares protobuf-net contracts for an arena: a state record with targets, battle records and
 * rank rows, plus request and reply pairs to read that state, challenge, reset, change targets or
 * defenders, and list ranks. t_arena_state nests t_arena_target entries, and each of those nests
 * p_hero_base from the common contracts, so one info or change-target reply carries the whole
 * tree. Several message types have no fields and are told apart by type alone.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
    [ProtoContract]
    public partial class t_arena_target : Extensible
    {
        [ProtoMember(1)] public int player_id;
        [ProtoMember(2)] public string nick;
        [ProtoMember(3)] public int avatar;
        [ProtoMember(4)] public int level;
        [ProtoMember(5)] public int rank;
        [ProtoMember(6)] public int succ_times;
        [ProtoMember(7)] public int force;
        [ProtoMember(8)] public string guild_name;
        /// <summary>
        /// Nested repeated p_hero_base entries; the list starts empty, and decoded heroes are
        /// appended in wire order.
        /// </summary>
        [ProtoMember(9)] public List<p_hero_base> heros = new List<p_hero_base>();
    }
    [ProtoContract]
    public partial class t_arena_rank_player : Extensible
    {
        [ProtoMember(1)] public int rank;
        [ProtoMember(2)] public int player_id;
        [ProtoMember(3)] public string nick;
        [ProtoMember(4)] public int level;
        [ProtoMember(5)] public int force;
    }
    [ProtoContract]
    public partial class t_arena_state : Extensible
    {
        [ProtoMember(1)] public int rank;
        [ProtoMember(2)] public int times;
        [ProtoMember(3)] public int last_challenge_time;
        [ProtoMember(4)] public int challenge_time_reset_times;
        /// <summary>
        /// Tag 5, distinct from the similarly named tag 4 field above; fields are matched by
        /// number, so renaming either changes nothing on the wire, but swapping their tags would.
        /// </summary>
        [ProtoMember(5)] public int challenge_times_reset_times;
        [ProtoMember(6)] public List<int> defend_hero_ids = new List<int>();
        [ProtoMember(7)] public List<t_arena_target> arena_targets = new List<t_arena_target>();
    }
    [ProtoContract]
    public partial class t_arena_battle_record : Extensible
    {
        [ProtoMember(1)] public int time;
        [ProtoMember(2)] public string nick;
        [ProtoMember(3)] public int result;
        [ProtoMember(4)] public int rank;
    }
    [ProtoContract] public partial class m_arena_info_tos : Extensible { }
    [ProtoContract]
    public partial class m_arena_info_toc : Extensible
    {
        /// <summary>
        /// A single nested message, not a list: with no initializer it stays null when the reply
        /// omits tag 1, so readers must check it.
        /// </summary>
        [ProtoMember(1)] public t_arena_state arena_state;
    }
    [ProtoContract]
    public partial class m_arena_challenge_tos : Extensible
    {
        [ProtoMember(1)] public int target_id;
        /// <summary>
        /// Hero ids travel as repeated ints in the order they were added; the contract does not
        /// filter duplicates.
        /// </summary>
        [ProtoMember(2)] public List<int> hero_ids = new List<int>();
    }
    [ProtoContract]
    public partial class m_arena_challenge_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public int dungeon_id;
    }
    [ProtoContract]
    public partial class m_arena_challenge_result_tos : Extensible
    {
        /// <summary>
        /// The request carries a battle_result int, and the reply echoes a battle_result at tag 2
        /// next to its own result code at tag 1.
        /// </summary>
        [ProtoMember(1)] public int battle_result;
    }
    [ProtoContract]
    public partial class m_arena_challenge_result_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public int battle_result;
    }
    [ProtoContract] public partial class m_arena_challenge_time_reset_tos : Extensible { }
    [ProtoContract]
    public partial class m_arena_challenge_time_reset_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<p_player> player_change = new List<p_player>();
    }
    [ProtoContract] public partial class m_arena_challenge_times_reset_tos : Extensible { }
    [ProtoContract]
    public partial class m_arena_challenge_times_reset_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<p_player> player_change = new List<p_player>();
    }
    [ProtoContract] public partial class m_arena_battle_record_list_tos : Extensible { }
    [ProtoContract]
    public partial class m_arena_battle_record_list_toc : Extensible
    {
        [ProtoMember(1)] public List<t_arena_battle_record> records = new List<t_arena_battle_record>();
    }
    [ProtoContract] public partial class m_arena_battle_record_tos : Extensible { }
    [ProtoContract] public partial class m_arena_battle_record_toc : Extensible { }
    [ProtoContract] public partial class m_arena_change_target_tos : Extensible { }
    [ProtoContract]
    public partial class m_arena_change_target_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        /// <summary>
        /// Null when omitted, like arena_state in m_arena_info_toc.
        /// </summary>
        [ProtoMember(2)] public t_arena_state arena_state;
    }
    [ProtoContract] public partial class m_arena_battle_record_update_toc : Extensible { }
    [ProtoContract]
    public partial class m_arena_change_defender_tos : Extensible
    {
        [ProtoMember(1)] public List<int> hero_ids = new List<int>();
    }
    [ProtoContract]
    public partial class m_arena_change_defender_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        /// <summary>
        /// The reply returns the hero id list alongside result, so a reader has the list from the
        /// reply without keeping the request.
        /// </summary>
        [ProtoMember(2)] public List<int> hero_ids = new List<int>();
    }
    [ProtoContract] public partial class m_arena_rank_list_tos : Extensible { }
    [ProtoContract]
    public partial class m_arena_rank_list_toc : Extensible
    {
        /// <summary>
        /// Rows keep the order they were written in; the rank field in each row is separate data,
        /// not the list index.
        /// </summary>
        [ProtoMember(1)] public List<t_arena_rank_player> rank_list = new List<t_arena_rank_player>();
    }
    [ProtoContract] public partial class m_arena_rank_player_tos : Extensible { }
    [ProtoContract] public partial class m_arena_rank_player_toc : Extensible { }
}
