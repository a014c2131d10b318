/*
 * Defines protobuf-net message contracts for daily activities, day-login gifts, a lucky wheel and
 * ranked activities, mostly as request and reply pairs that share a name stem. Replies that change
 * the player carry a repeated p_player field from the common contracts, and the t_ types nest
 * inside replies as repeated entries. Every class derives from Extensible, so fields this schema
 * does not declare are kept on read and written back on write rather than dropped. Several pairs
 * carry no fields, so only their type identity matters on the wire.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
    [ProtoContract] public partial class t_daily_activity : Extensible { }
    [ProtoContract] public partial class t_daily_activity_state : Extensible { }
    [ProtoContract]
    public partial class t_day_login_gift_state : Extensible
    {
        [ProtoMember(1)] public int day;
        /// <summary>
        /// Declared uint while its neighbours are int; changing the CLR type alters how the varint
        /// for this tag is read, so it has to stay in step with the peer's schema.
        /// </summary>
        [ProtoMember(2)] public uint state;
    }
    [ProtoContract]
    public partial class t_lucky_wheel_state : Extensible
    {
        [ProtoMember(1)] public int times;
        [ProtoMember(2)] public int star;
        [ProtoMember(3)] public int end_time;
    }
    [ProtoContract] public partial class m_daily_activity_list_tos : Extensible { }
    [ProtoContract]
    public partial class m_daily_activity_list_toc : Extensible
    {
        [ProtoMember(1)] public int result;
    }
    [ProtoContract]
    public partial class m_daily_activity_finish_tos : Extensible
    {
        [ProtoMember(1)] public int activity_id;
    }
    [ProtoContract]
    public partial class m_daily_activity_finish_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        /// <summary>
        /// The initializer keeps the list non-null, and protobuf-net appends decoded entries to it,
        /// so an absent field reads as an empty list rather than null.
        /// </summary>
        [ProtoMember(2)] public List<p_player> player_change = new List<p_player>();
    }
    [ProtoContract] public partial class m_daily_activity_update_toc : Extensible { }
    [ProtoContract] public partial class m_daily_activity_state_tos : Extensible { }
    [ProtoContract]
    public partial class m_daily_activity_state_toc : Extensible
    {
        [ProtoMember(1)] public int result;
    }
    [ProtoContract] public partial class m_daily_activity_get_award_tos : Extensible { }
    [ProtoContract]
    public partial class m_daily_activity_get_award_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<p_player> player_change = new List<p_player>();
    }
    [ProtoContract] public partial class m_day_login_state_tos : Extensible { }
    [ProtoContract]
    public partial class m_day_login_state_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public int day;
        /// <summary>
        /// Repeated nested messages: each t_day_login_gift_state is decoded into its own instance
        /// and appended, so two entries with the same day both survive.
        /// </summary>
        [ProtoMember(3)] public List<t_day_login_gift_state> gift_state = new List<t_day_login_gift_state>();
        [ProtoMember(4)] public int charge_gold;
        [ProtoMember(5)] public int today_end_time;
    }
    [ProtoContract]
    public partial class m_day_login_get_gift_tos : Extensible
    {
        [ProtoMember(1)] public int day;
    }
    [ProtoContract]
    public partial class m_day_login_get_gift_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<p_player> player_change = new List<p_player>();
    }
    [ProtoContract] public partial class m_lucky_wheel_state_tos : Extensible { }
    [ProtoContract]
    public partial class m_lucky_wheel_state_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<t_lucky_wheel_state> state = new List<t_lucky_wheel_state>();
    }
    [ProtoContract] public partial class m_lucky_wheel_turn_tos : Extensible { }
    [ProtoContract]
    public partial class m_lucky_wheel_turn_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public int pos;
        [ProtoMember(3)] public List<p_player> player_change = new List<p_player>();
    }
    [ProtoContract]
    public partial class m_lucky_wheel_get_award_tos : Extensible
    {
        [ProtoMember(1)] public int id;
    }
    [ProtoContract]
    public partial class m_lucky_wheel_get_award_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<p_player> player_change = new List<p_player>();
    }
    [ProtoContract]
    public partial class m_rank_activity_state_tos : Extensible
    {
        [ProtoMember(1)] public int activity_id;
    }
    [ProtoContract]
    public partial class m_rank_activity_state_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public int activity_id;
        /// <summary>
        /// Another uint field; its values come through unchanged only while the peer encodes this
        /// tag as an unsigned 32-bit varint.
        /// </summary>
        [ProtoMember(3)] public uint activity_state;
        [ProtoMember(4)] public int end_time;
        [ProtoMember(5)] public int rank;
        /// <summary>
        /// Repeated ints without IsPacked, which protobuf-net writes as one tagged varint per
        /// element; an empty list writes nothing.
        /// </summary>
        [ProtoMember(6)] public List<int> award_ids = new List<int>();
    }
    [ProtoContract]
    public partial class m_rank_activity_get_rank_award_tos : Extensible
    {
        [ProtoMember(1)] public int award_id;
    }
    [ProtoContract]
    public partial class m_rank_activity_get_rank_award_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<p_player> player_change = new List<p_player>();
    }
}
