/*
 * Declares the robpit messages, keyed by tree_id and pit_id. Many replies carry only an int
 * result, and the t_robpit_pit_state record declares no fields. m_robpit_challenge_toc returns
 * challenge_time and seed, and m_robpit_challenge_result_tos sends back battle_result, check_sum
 * and attr_check. The result message names no pit or tree.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
    [ProtoContract] public partial class t_robpit_pit_state : Extensible { }
    [ProtoContract]
    public partial class m_robpit_pit_list_tos : Extensible
    {
        /// <summary>
        /// The list request is keyed by tree_id alone; the reply declares only result.
        /// </summary>
        [ProtoMember(1)] public int tree_id;
    }
    [ProtoContract]
    public partial class m_robpit_pit_list_toc : Extensible
    {
        [ProtoMember(1)] public int result;
    }
    [ProtoContract]
    public partial class m_robpit_info_tos : Extensible
    {
        /// <summary>
        /// Here tree_id is field 1 and pit_id is field 2, but the occupy and challenge messages put
        /// pit_id at 1 and tree_id at 2, so the order of the two ids differs by message.
        /// </summary>
        [ProtoMember(1)] public int tree_id;
        [ProtoMember(2)] public int pit_id;
    }
    [ProtoContract]
    public partial class m_robpit_info_toc : Extensible
    {
        [ProtoMember(1)] public int result;
    }
    [ProtoContract] public partial class m_robpit_my_pit_tos : Extensible { }
    [ProtoContract]
    public partial class m_robpit_my_pit_toc : Extensible
    {
        [ProtoMember(1)] public int result;
    }
    [ProtoContract]
    public partial class m_robpit_occupy_tos : Extensible
    {
        [ProtoMember(1)] public int pit_id;
        [ProtoMember(2)] public int tree_id;
        /// <summary>
        /// The hero ids sent with an occupy, each as its own field-3 entry in list order.
        /// </summary>
        [ProtoMember(3)] public List<int> hero_ids = new List<int>();
    }
    [ProtoContract]
    public partial class m_robpit_occupy_toc : Extensible
    {
        [ProtoMember(1)] public int result;
    }
    [ProtoContract]
    public partial class m_robpit_challenge_tos : Extensible
    {
        [ProtoMember(1)] public int pit_id;
        [ProtoMember(2)] public int tree_id;
        [ProtoMember(3)] public List<int> hero_ids = new List<int>();
    }
    [ProtoContract]
    public partial class m_robpit_challenge_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        /// <summary>
        /// challenge_time and seed follow result, and both read as 0 when absent.
        /// </summary>
        [ProtoMember(2)] public int challenge_time;
        [ProtoMember(3)] public int seed;
    }
    [ProtoContract]
    public partial class m_robpit_challenge_result_tos : Extensible
    {
        [ProtoMember(1)] public int battle_result;
        /// <summary>
        /// This field is named check_sum, while the guild-war round-2 result uses check_num at a
        /// different field number.
        /// </summary>
        [ProtoMember(2)] public int check_sum;
        /// <summary>
        /// attr_check is one p_attr_check: it is not written when null and reads back as null when
        /// absent.
        /// </summary>
        [ProtoMember(3)] public p_attr_check attr_check;
    }
    [ProtoContract]
    public partial class m_robpit_challenge_result_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<p_player> player_change = new List<p_player>();
    }
    [ProtoContract]
    public partial class m_robpit_change_defenders_tos : Extensible
    {
        /// <summary>
        /// The new list of hero ids, written at field 1; an empty list writes nothing.
        /// </summary>
        [ProtoMember(1)] public List<int> hero_ids = new List<int>();
    }
    [ProtoContract]
    public partial class m_robpit_change_defenders_toc : Extensible
    {
        [ProtoMember(1)] public int result;
    }
    [ProtoContract] public partial class m_robpit_giveup_tos : Extensible { }
    [ProtoContract]
    public partial class m_robpit_giveup_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        /// <summary>
        /// player_change holds the p_player entries returned after giving up, and it is empty when
        /// none are sent.
        /// </summary>
        [ProtoMember(2)] public List<p_player> player_change = new List<p_player>();
    }
}
