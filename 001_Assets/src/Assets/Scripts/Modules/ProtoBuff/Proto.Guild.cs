/*
 * Declares protobuf-net contracts for guilds: info, list, apply, member and event records. Request
 * and reply pairs cover creating, applying, handling applications, kicking, disbanding, leaving,
 * editing notice, auto_deal, level limit, icon, master and member message, sign, and a guard with
 * goods and gold feeding. Many edit replies return guild_info as a repeated t_guild_info rather
 * than a single record, so a reader takes entries from a list that may be empty. Some _toc types
 * have no fields, and others such as m_guild_apply_succ_toc carry data with no _tos type paired to
 * them.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
    [ProtoContract]
    public partial class t_guild_info : Extensible
    {
        /// <summary>
        /// Name and notice are strings with no initializer, so they decode as null when absent,
        /// while the int fields fall back to 0.
        /// </summary>
        [ProtoMember(1)] public string guild_name;
        [ProtoMember(2)] public int guild_id;
        [ProtoMember(3)] public int icon;
        [ProtoMember(4)] public string notice;
        [ProtoMember(5)] public int member_num;
        [ProtoMember(6)] public int member_max;
        [ProtoMember(7)] public int master_id;
        /// <summary>
        /// auto_deal and level_limit are plain ints with their own change requests,
        /// m_guild_change_auto_deal_tos and m_guild_change_level_limit_tos, whose replies return
        /// the full guild record again.
        /// </summary>
        [ProtoMember(8)] public int auto_deal;
        [ProtoMember(9)] public int level_limit;
    }
    [ProtoContract]
    public partial class t_guild_list_one : Extensible
    {
        /// <summary>
        /// Holds some of the same data as t_guild_info but with different tags: guild_id is tag 1
        /// here and tag 2 there, and guild_name is the reverse, so the two types cannot be swapped
        /// on the wire.
        /// </summary>
        [ProtoMember(1)] public int guild_id;
        [ProtoMember(2)] public string guild_name;
        [ProtoMember(3)] public int icon;
        [ProtoMember(4)] public int member_num;
        [ProtoMember(5)] public int member_max;
        [ProtoMember(6)] public string notice;
    }
    [ProtoContract]
    public partial class t_guild_apply_list_one : Extensible
    {
        [ProtoMember(1)] public int player_id;
        [ProtoMember(2)] public string nick;
        [ProtoMember(3)] public int icon;
        [ProtoMember(4)] public int level;
    }
    [ProtoContract]
    public partial class t_guild_member_one : Extensible
    {
        [ProtoMember(1)] public int player_id;
        [ProtoMember(2)] public string nick;
        [ProtoMember(3)] public int level;
        /// <summary>
        /// Apply and member records both carry icon and level but at swapped tags: level is tag 4
        /// and icon tag 3 in apply entries, and the reverse here.
        /// </summary>
        [ProtoMember(4)] public int icon;
        [ProtoMember(5)] public string msg;
    }
    [ProtoContract]
    public partial class t_guild_event_one : Extensible
    {
        [ProtoMember(1)] public int time;
        [ProtoMember(2)] public string content;
    }
    [ProtoContract] public partial class m_guild_info_tos : Extensible { }
    [ProtoContract]
    public partial class m_guild_info_toc : Extensible
    {
        /// <summary>
        /// Repeated, so a reader indexes the list; with tag 1 absent it stays empty, and
        /// guild_info[0] would throw.
        /// </summary>
        [ProtoMember(1)] public List<t_guild_info> guild_info = new List<t_guild_info>();
    }
    [ProtoContract]
    public partial class m_guild_create_tos : Extensible
    {
        [ProtoMember(1)] public string guild_name;
        [ProtoMember(2)] public int icon;
        [ProtoMember(3)] public string notice;
    }
    [ProtoContract]
    public partial class m_guild_create_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<t_guild_info> guild_info = new List<t_guild_info>();
        [ProtoMember(3)] public List<p_player> player_change = new List<p_player>();
    }
    [ProtoContract]
    public partial class m_guild_apply_tos : Extensible
    {
        [ProtoMember(1)] public int guild_id;
    }
    [ProtoContract]
    public partial class m_guild_apply_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<t_guild_info> guild_info = new List<t_guild_info>();
    }
    [ProtoContract] public partial class m_guild_has_apply_toc : Extensible { }
    [ProtoContract] public partial class m_guild_apply_list_tos : Extensible { }
    [ProtoContract]
    public partial class m_guild_apply_list_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<t_guild_apply_list_one> apply_list = new List<t_guild_apply_list_one>();
    }
    [ProtoContract]
    public partial class m_guild_deal_apply_tos : Extensible
    {
        /// <summary>
        /// The int type field has no enum in these contracts, so its accepted values must be agreed
        /// with the peer.
        /// </summary>
        [ProtoMember(1)] public int type;
        [ProtoMember(2)] public int player_id;
    }
    [ProtoContract]
    public partial class m_guild_deal_apply_toc : Extensible
    {
        [ProtoMember(1)] public int result;
    }
    [ProtoContract]
    public partial class m_guild_apply_succ_toc : Extensible
    {
        /// <summary>
        /// Carries the guild id and name directly, not a t_guild_info.
        /// </summary>
        [ProtoMember(1)] public int guild_id;
        [ProtoMember(2)] public string guild_name;
    }
    [ProtoContract]
    public partial class m_guild_kick_tos : Extensible
    {
        [ProtoMember(1)] public int player_id;
    }
    [ProtoContract]
    public partial class m_guild_kick_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        /// <summary>
        /// The kick reply echoes the player_id at tag 2 beside the result.
        /// </summary>
        [ProtoMember(2)] public int player_id;
    }
    [ProtoContract] public partial class m_guild_be_kick_toc : Extensible { }
    [ProtoContract] public partial class m_guild_disband_tos : Extensible { }
    [ProtoContract]
    public partial class m_guild_disband_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<t_guild_info> guild_info = new List<t_guild_info>();
    }
    [ProtoContract] public partial class m_guild_be_disband_toc : Extensible { }
    [ProtoContract] public partial class m_guild_leave_tos : Extensible { }
    [ProtoContract]
    public partial class m_guild_leave_toc : Extensible
    {
        [ProtoMember(1)] public int result;
    }
    [ProtoContract]
    public partial class m_guild_change_notice_tos : Extensible
    {
        [ProtoMember(1)] public string notice;
    }
    [ProtoContract]
    public partial class m_guild_change_notice_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<t_guild_info> guild_info = new List<t_guild_info>();
    }
    [ProtoContract] public partial class m_guild_list_tos : Extensible { }
    [ProtoContract]
    public partial class m_guild_list_toc : Extensible
    {
        [ProtoMember(1)] public List<t_guild_list_one> guild_list = new List<t_guild_list_one>();
    }
    [ProtoContract]
    public partial class m_guild_search_tos : Extensible
    {
        [ProtoMember(1)] public string search_str;
    }
    [ProtoContract]
    public partial class m_guild_search_toc : Extensible
    {
        /// <summary>
        /// The search reply repeats search_str at tag 1 before its list, which lets a reader match
        /// a reply to the text it answers.
        /// </summary>
        [ProtoMember(1)] public string search_str;
        [ProtoMember(2)] public List<t_guild_list_one> guild_list = new List<t_guild_list_one>();
    }
    [ProtoContract] public partial class m_guild_member_list_tos : Extensible { }
    [ProtoContract]
    public partial class m_guild_member_list_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        /// <summary>
        /// Member records carry a per-player msg string, which m_guild_change_player_msg_tos edits;
        /// that reply returns one t_guild_member_one, null when omitted.
        /// </summary>
        [ProtoMember(2)] public List<t_guild_member_one> member_list = new List<t_guild_member_one>();
    }
    [ProtoContract] public partial class m_guild_event_list_tos : Extensible { }
    [ProtoContract]
    public partial class m_guild_event_list_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        /// <summary>
        /// Events hold an int time and a content string; their order is the wire order, and the
        /// contract does not sort them.
        /// </summary>
        [ProtoMember(2)] public List<t_guild_event_one> event_list = new List<t_guild_event_one>();
    }
    [ProtoContract]
    public partial class m_guild_change_auto_deal_tos : Extensible
    {
        [ProtoMember(1)] public int auto_deal;
    }
    [ProtoContract]
    public partial class m_guild_change_auto_deal_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<t_guild_info> guild_info = new List<t_guild_info>();
    }
    [ProtoContract]
    public partial class m_guild_change_level_limit_tos : Extensible
    {
        [ProtoMember(1)] public int level_limit;
    }
    [ProtoContract]
    public partial class m_guild_change_level_limit_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<t_guild_info> guild_info = new List<t_guild_info>();
    }
    [ProtoContract] public partial class m_guild_sign_tos : Extensible { }
    [ProtoContract]
    public partial class m_guild_sign_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<p_player> player_change = new List<p_player>();
    }
    [ProtoContract]
    public partial class m_guild_change_player_msg_tos : Extensible
    {
        [ProtoMember(1)] public string msg;
    }
    [ProtoContract]
    public partial class m_guild_change_player_msg_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public t_guild_member_one member_info;
    }
    [ProtoContract]
    public partial class m_guild_change_master_tos : Extensible
    {
        [ProtoMember(1)] public int player_id;
    }
    [ProtoContract]
    public partial class m_guild_change_master_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<t_guild_info> guild_info = new List<t_guild_info>();
    }
    [ProtoContract] public partial class m_guild_sign_state_tos : Extensible { }
    [ProtoContract]
    public partial class m_guild_sign_state_toc : Extensible
    {
        /// <summary>
        /// sign_state is a bare int with no enum; m_guild_sign_toc separately returns a result code
        /// and player changes.
        /// </summary>
        [ProtoMember(1)] public int sign_state;
    }
    [ProtoContract]
    public partial class m_guild_change_icon_tos : Extensible
    {
        [ProtoMember(1)] public int icon;
    }
    [ProtoContract]
    public partial class m_guild_change_icon_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<t_guild_info> guild_info = new List<t_guild_info>();
    }
    [ProtoContract]
    public partial class t_guild_guard_state : Extensible
    {
        [ProtoMember(1)] public int level;
        /// <summary>
        /// level and exp are ints with no maximum in the contract.
        /// </summary>
        [ProtoMember(2)] public int exp;
    }
    [ProtoContract] public partial class m_guild_guard_state_tos : Extensible { }
    [ProtoContract]
    public partial class m_guild_guard_state_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        /// <summary>
        /// Guard state is repeated; readers handle an empty list when tag 2 is absent.
        /// </summary>
        [ProtoMember(2)] public List<t_guild_guard_state> guard_state = new List<t_guild_guard_state>();
    }
    [ProtoContract]
    public partial class m_guild_guard_feed_goods_tos : Extensible
    {
        /// <summary>
        /// Feeding takes p_goods_list pairs, the same shape the goods star upgrade request uses;
        /// for example, {goods_id 12, num 4} is written as one nested entry.
        /// </summary>
        [ProtoMember(1)] public List<p_goods_list> goods_list = new List<p_goods_list>();
    }
    [ProtoContract]
    public partial class m_guild_guard_feed_goods_toc : Extensible
    {
        /// <summary>
        /// The goods feeding reply carries only a result, unlike the gold feeding reply below.
        /// </summary>
        [ProtoMember(1)] public int result;
    }
    [ProtoContract]
    public partial class t_guild_guard_feed_gold_state : Extensible
    {
        [ProtoMember(1)] public int times;
    }
    [ProtoContract] public partial class m_guild_guard_feed_gold_state_tos : Extensible { }
    [ProtoContract]
    public partial class m_guild_guard_feed_gold_state_toc : Extensible
    {
        /// <summary>
        /// A single nested record, null when omitted, while the gold feeding reply sends the same
        /// type as a list at tag 3.
        /// </summary>
        [ProtoMember(1)] public t_guild_guard_feed_gold_state state;
    }
    [ProtoContract] public partial class m_guild_guard_feed_gold_tos : Extensible { }
    [ProtoContract]
    public partial class m_guild_guard_feed_gold_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        /// <summary>
        /// crit sits at tag 2 between result and the state list; like the other ints, it decodes to
        /// 0 when the peer leaves it out.
        /// </summary>
        [ProtoMember(2)] public int crit;
        [ProtoMember(3)] public List<t_guild_guard_feed_gold_state> state = new List<t_guild_guard_feed_gold_state>();
        [ProtoMember(4)] public List<p_player> player_change = new List<p_player>();
    }
}
