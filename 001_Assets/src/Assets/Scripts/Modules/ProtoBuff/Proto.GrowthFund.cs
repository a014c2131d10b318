/*
 * Declares protobuf-net contracts for a growth fund: a state record with a state code, a list of
 * got ids and a buy level. It also declares state, award and buy request and reply pairs whose
 * replies carry that record.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
    [ProtoContract]
    public partial class t_growth_fund_state : Extensible
    {
        [ProtoMember(1)] public int state;
        [ProtoMember(2)] public List<int> got_list = new List<int>();
        [ProtoMember(3)] public int buy_level;
    }
    [ProtoContract] public partial class m_growth_fund_state_tos : Extensible { }
    [ProtoContract]
    public partial class m_growth_fund_state_toc : Extensible
    {
        [ProtoMember(1)] public t_growth_fund_state state;
    }
    [ProtoContract]
    public partial class m_growth_fund_get_award_tos : Extensible
    {
        [ProtoMember(1)] public int award_id;
    }
    [ProtoContract]
    public partial class m_growth_fund_get_award_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public int award_id;
        /// <summary>
        /// Here the state travels as a repeated field, while m_growth_fund_state_toc holds a single
        /// nested record at tag 1.
        /// </summary>
        [ProtoMember(3)] public List<t_growth_fund_state> state = new List<t_growth_fund_state>();
        [ProtoMember(4)] public List<p_player> player_change = new List<p_player>();
    }
    [ProtoContract] public partial class m_growth_fund_buy_tos : Extensible { }
    [ProtoContract]
    public partial class m_growth_fund_buy_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<p_player> player_change = new List<p_player>();
        [ProtoMember(3)] public List<t_growth_fund_state> state = new List<t_growth_fund_state>();
    }
    /// <summary>
    /// A single-member enum whose only named value is 3.
    /// </summary>
    [ProtoContract] public enum p_growth_fund_status { buy = 3 }
}
