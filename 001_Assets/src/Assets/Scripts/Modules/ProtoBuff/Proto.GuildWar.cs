/*
 * Declares the guild-war wire messages for protobuf-net: mostly classes paired by name as ..._tos
 * and ..._toc, plus t_ records used inside them. Most classes declare no fields. Because each
 * class derives from Extensible, any fields that arrive for such a class are kept as unknown data
 * and written back out if the object is serialized again, so they survive a round trip. Only the
 * defender limit, defender level limit, round-2 challenge, round-2 challenge result and rank
 * messages declare fields. Fields are matched on the wire by their ProtoMember number, not by
 * name, so renumbering a field breaks decoding against any peer that still uses the old number.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
    [ProtoContract] public partial class t_guild_war_round1_guild_hurt : Extensible { }
    [ProtoContract] public partial class t_guild_war_round1_player_state : Extensible { }
    [ProtoContract] public partial class t_guild_war_agenda_one : Extensible { }
    [ProtoContract] public partial class t_guild_war_basic_info_one : Extensible { }
    [ProtoContract] public partial class t_guild_war_defender : Extensible { }
    [ProtoContract] public partial class t_guild_war_detail_info_one : Extensible { }
    [ProtoContract] public partial class t_guild_war_member_one : Extensible { }
    [ProtoContract] public partial class t_guild_war_defender_level_limit_one : Extensible { }
    [ProtoContract] public partial class t_guild_war_round2_defend_basic_info_one : Extensible { }
    [ProtoContract] public partial class t_guild_war_round2_defend_detail_info_one : Extensible { }
    [ProtoContract] public partial class t_guild_war_rank_one : Extensible { }
    [ProtoContract] public partial class t_guild_war_member_contribution_one : Extensible { }
    [ProtoContract] public partial class t_guild_war_award_one : Extensible { }
    [ProtoContract] public partial class t_guild_war_guess_one : Extensible { }
    [ProtoContract] public partial class t_guild_war_attacker_buff_state : Extensible { }
    [ProtoContract] public partial class m_guild_war_get_state_tos : Extensible { }
    [ProtoContract] public partial class m_guild_war_get_state_toc : Extensible { }
    [ProtoContract] public partial class m_guild_war_round1_player_state_tos : Extensible { }
    [ProtoContract] public partial class m_guild_war_round1_player_state_toc : Extensible { }
    [ProtoContract] public partial class m_guild_war_round1_challenge_tos : Extensible { }
    [ProtoContract] public partial class m_guild_war_round1_challenge_toc : Extensible { }
    [ProtoContract] public partial class m_guild_war_round1_challenge_result_tos : Extensible { }
    [ProtoContract] public partial class m_guild_war_round1_challenge_result_toc : Extensible { }
    [ProtoContract] public partial class m_guild_war_round1_hurt_list_tos : Extensible { }
    [ProtoContract] public partial class m_guild_war_round1_hurt_list_toc : Extensible { }
    [ProtoContract] public partial class m_guild_war_agenda_info_tos : Extensible { }
    [ProtoContract] public partial class m_guild_war_agenda_info_toc : Extensible { }
    [ProtoContract] public partial class m_guild_war_basic_info_tos : Extensible { }
    [ProtoContract] public partial class m_guild_war_basic_info_toc : Extensible { }
    [ProtoContract] public partial class m_guild_war_detail_info_tos : Extensible { }
    [ProtoContract] public partial class m_guild_war_detail_info_toc : Extensible { }
    [ProtoContract] public partial class m_guild_war_member_list_tos : Extensible { }
    [ProtoContract] public partial class m_guild_war_member_list_toc : Extensible { }
    [ProtoContract] public partial class m_guild_war_set_defender_tos : Extensible { }
    [ProtoContract] public partial class m_guild_war_set_defender_toc : Extensible { }
    [ProtoContract] public partial class m_guild_war_kick_tos : Extensible { }
    [ProtoContract] public partial class m_guild_war_kick_toc : Extensible { }
    [ProtoContract]
    public partial class m_guild_war_defender_limit_tos : Extensible
    {
        /// <summary>
        /// The limit is keyed by defend_id here, while m_guild_war_defender_level_limit_tos below
        /// keys its limit by defend_type. Both messages carry an int key at field 1 and an int at
        /// field 2, but the keys are different things, so the two messages are not interchangeable.
        /// </summary>
        [ProtoMember(1)] public int defend_id;
        /// <summary>
        /// A limit of 0 and an absent field both read back as 0, so a zero limit cannot be told
        /// apart from one that was never set.
        /// </summary>
        [ProtoMember(2)] public int limit;
    }
    [ProtoContract] public partial class m_guild_war_defender_limit_toc : Extensible { }
    [ProtoContract] public partial class m_guild_war_set_buff_tos : Extensible { }
    [ProtoContract] public partial class m_guild_war_set_buff_toc : Extensible { }
    [ProtoContract] public partial class m_guild_war_defend_tos : Extensible { }
    [ProtoContract] public partial class m_guild_war_defend_toc : Extensible { }
    [ProtoContract] public partial class m_guild_war_defend_change_hero_tos : Extensible { }
    [ProtoContract] public partial class m_guild_war_defend_change_hero_toc : Extensible { }
    [ProtoContract]
    public partial class m_guild_war_defender_level_limit_tos : Extensible
    {
        /// <summary>
        /// The key is a type, not a defend id; see m_guild_war_defender_limit_tos for the id-keyed
        /// counterpart.
        /// </summary>
        [ProtoMember(1)] public int defend_type;
        [ProtoMember(2)] public int level_limit;
    }
    [ProtoContract] public partial class m_guild_war_defender_level_limit_toc : Extensible { }
    [ProtoContract] public partial class m_guild_war_defender_level_limit_list_tos : Extensible { }
    [ProtoContract] public partial class m_guild_war_defender_level_limit_list_toc : Extensible { }
    [ProtoContract] public partial class m_guild_war_guess_tos : Extensible { }
    [ProtoContract] public partial class m_guild_war_guess_toc : Extensible { }
    [ProtoContract] public partial class m_guild_war_round2_war_basic_info_tos : Extensible { }
    [ProtoContract] public partial class m_guild_war_round2_war_basic_info_toc : Extensible { }
    [ProtoContract] public partial class m_guild_war_round2_war_detail_info_tos : Extensible { }
    [ProtoContract] public partial class m_guild_war_round2_war_detail_info_toc : Extensible { }
    [ProtoContract] public partial class m_guild_war_forbid_attack_tos : Extensible { }
    [ProtoContract] public partial class m_guild_war_forbid_attack_toc : Extensible { }
    [ProtoContract] public partial class t_guild_war_guard_info : Extensible { }
    [ProtoContract] public partial class m_guild_war_round2_challenge_tos : Extensible { }
    [ProtoContract]
    public partial class m_guild_war_round2_challenge_toc : Extensible
    {
        /// <summary>
        /// As in the other ..._toc classes in this file that declare fields, result sits at field
        /// 1; if it is absent it reads as 0.
        /// </summary>
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public int defend_id;
        [ProtoMember(3)] public int pos;
        /// <summary>
        /// Each id goes on the wire as its own field-4 entry, so ids [3, 8] become two field-4
        /// values that read back in that order. The list is initialised here, so an empty list
        /// writes nothing and reads back as an empty list, not null.
        /// </summary>
        [ProtoMember(4)] public List<int> hero_ids = new List<int>();
        [ProtoMember(5)] public int time;
        [ProtoMember(6)] public int seed;
        [ProtoMember(7)] public List<p_hero> defender_hero_list = new List<p_hero>();
        /// <summary>
        /// The defender and attacker attribute lists are fields 8 and 9 here, but fields 4 and 5 in
        /// m_guild_war_round2_challenge_result_tos, so code that moves them between the two
        /// messages has to copy by name, not by number.
        /// </summary>
        [ProtoMember(8)] public List<p_hero_attr> defender_hero_attr_list = new List<p_hero_attr>();
        [ProtoMember(9)] public List<p_hero_attr> attacker_hero_attr_list = new List<p_hero_attr>();
        /// <summary>
        /// Three separate buff ids travel in this message: buff_id (10), buff_id_attack (11) and
        /// buff_id2 (13), with the buff_state list numbered 12 between them. Each is read on its
        /// own, and 0 stands both for zero and for absent.
        /// </summary>
        [ProtoMember(10)] public int buff_id;
        [ProtoMember(11)] public int buff_id_attack;
        /// <summary>
        /// t_guild_war_attacker_buff_state declares no fields, so each entry's content is reachable
        /// only as Extensible unknown data.
        /// </summary>
        [ProtoMember(12)] public List<t_guild_war_attacker_buff_state> buff_state = new List<t_guild_war_attacker_buff_state>();
        [ProtoMember(13)] public int buff_id2;
        /// <summary>
        /// t_guild_war_guard_info also declares no fields; entries round-trip through Extensible,
        /// and an empty list reads back empty, not null.
        /// </summary>
        [ProtoMember(14)] public List<t_guild_war_guard_info> guard_info = new List<t_guild_war_guard_info>();
    }
    [ProtoContract]
    public partial class m_guild_war_round2_challenge_result_tos : Extensible
    {
        /// <summary>
        /// defend_id and pos use the same names and field numbers (1 and 2) as in
        /// m_guild_war_round2_challenge_toc, so the values received there can be copied straight
        /// across.
        /// </summary>
        [ProtoMember(1)] public int defend_id;
        [ProtoMember(2)] public int pos;
        /// <summary>
        /// battle_result is returned at field 4 of m_guild_war_round2_challenge_result_toc, the
        /// same number it has here.
        /// </summary>
        [ProtoMember(3)] public int battle_result;
        [ProtoMember(4)] public List<p_hero_attr> defender_hero_attr_list = new List<p_hero_attr>();
        [ProtoMember(5)] public List<p_hero_attr> attacker_hero_attr_list = new List<p_hero_attr>();
        /// <summary>
        /// check_num and attr_check travel alongside the attribute lists. attr_check is a single
        /// p_attr_check object: when it is left null it is not written, and an absent field reads
        /// back as null.
        /// </summary>
        [ProtoMember(6)] public int check_num;
        [ProtoMember(7)] public p_attr_check attr_check;
    }
    [ProtoContract]
    public partial class m_guild_war_round2_challenge_result_toc : Extensible
    {
        /// <summary>
        /// After result at field 1, this message repeats defend_id, pos and battle_result from
        /// m_guild_war_round2_challenge_result_tos under fields 2 to 4.
        /// </summary>
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public int defend_id;
        [ProtoMember(3)] public int pos;
        [ProtoMember(4)] public int battle_result;
    }
    [ProtoContract] public partial class m_guild_war_rank_tos : Extensible { }
    [ProtoContract]
    public partial class m_guild_war_rank_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        /// <summary>
        /// Entries keep their wire order. No entries means an empty list, never null.
        /// </summary>
        [ProtoMember(2)] public List<t_guild_war_rank_one> rank_list = new List<t_guild_war_rank_one>();
    }
    [ProtoContract] public partial class m_guild_war_award_list_tos : Extensible { }
    [ProtoContract] public partial class m_guild_war_award_list_toc : Extensible { }
    [ProtoContract] public partial class m_guild_war_member_contribution_list_tos : Extensible { }
    [ProtoContract] public partial class m_guild_war_member_contribution_list_toc : Extensible { }
    [ProtoContract] public partial class m_guild_war_assign_award_tos : Extensible { }
    [ProtoContract] public partial class m_guild_war_assign_award_toc : Extensible { }
    [ProtoContract] public partial class m_guild_war_my_hero_attr_tos : Extensible { }
    [ProtoContract] public partial class m_guild_war_my_hero_attr_toc : Extensible { }
    [ProtoContract] public partial class m_guild_war_guess_list_tos : Extensible { }
    [ProtoContract] public partial class m_guild_war_guess_list_toc : Extensible { }
    [ProtoContract] public partial class m_guild_war_break_tos : Extensible { }
    [ProtoContract] public partial class m_guild_war_break_toc : Extensible { }
    [ProtoContract] public partial class m_guild_war_attacker_buff_state_tos : Extensible { }
    [ProtoContract] public partial class m_guild_war_attacker_buff_state_toc : Extensible { }
    [ProtoContract] public partial class m_guild_war_attacker_buff_buy_tos : Extensible { }
    [ProtoContract] public partial class m_guild_war_attacker_buff_buy_toc : Extensible { }
}
