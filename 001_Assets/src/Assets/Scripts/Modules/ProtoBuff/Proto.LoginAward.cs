/*
 * Declares the login-award messages. The t_login_award_state record (a day count plus a list of
 * ids already taken) is carried by both the state and get replies, and the get request names a
 * single day.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
    [ProtoContract]
    public partial class t_login_award_state : Extensible
    {
        [ProtoMember(1)] public int login_days;
        [ProtoMember(2)] public List<int> got_list = new List<int>();
    }
    [ProtoContract] public partial class m_login_award_state_tos : Extensible { }
    [ProtoContract]
    public partial class m_login_award_state_toc : Extensible
    {
        [ProtoMember(1)] public t_login_award_state login_award_state;
    }
    [ProtoContract]
    public partial class m_login_award_get_tos : Extensible
    {
        [ProtoMember(1)] public int day;
    }
    [ProtoContract]
    public partial class m_login_award_get_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<p_player> player_change = new List<p_player>();
        /// <summary>
        /// The state reply holds one t_login_award_state, but this reply carries a list of them, so
        /// zero, one or several entries may arrive.
        /// </summary>
        [ProtoMember(3)] public List<t_login_award_state> login_award_state_change = new List<t_login_award_state>();
        [ProtoMember(4)] public int day;
    }
}
