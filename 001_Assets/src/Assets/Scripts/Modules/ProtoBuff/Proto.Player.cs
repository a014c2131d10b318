/*
 * Declares the player-account protobuf-net messages: info, gold hand, name and avatar changes,
 * power, VIP gift, a client value stored by type, charge shop and charge awards, first and section
 * charge, gift cards, and signing in. They come as ..._tos/_toc pairs, except
 * m_player_charge_info_toc, which has no partner and no fields. Many ..._toc classes begin with an
 * int result at field 1 and end with a player_change list of p_player. t_section_charge_state
 * declares no fields, so its content reaches code only as Extensible unknown data.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
    [ProtoContract]
    public partial class t_charge_shop_buy_times : Extensible
    {
        [ProtoMember(1)] public int id;
        [ProtoMember(2)] public int times;
    }
    [ProtoContract]
    public partial class t_charge_state : Extensible
    {
        /// <summary>
        /// acc_awards and acc_awards_got are separate int lists, so an id can appear in the first
        /// without appearing in the second. cont_awards has no matching got list in this record.
        /// </summary>
        [ProtoMember(1)] public List<int> acc_awards = new List<int>();
        [ProtoMember(2)] public List<int> acc_awards_got = new List<int>();
        [ProtoMember(3)] public List<int> cont_awards = new List<int>();
    }
    [ProtoContract] public partial class t_section_charge_state : Extensible { }
    [ProtoContract]
    public partial class t_player_sign_state : Extensible
    {
        /// <summary>
        /// sign_days keeps wire order, and nothing here stops the same day from appearing twice.
        /// </summary>
        [ProtoMember(1)] public List<int> sign_days = new List<int>();
    }
    [ProtoContract] public partial class m_player_info_tos : Extensible { }
    [ProtoContract]
    public partial class m_player_info_toc : Extensible
    {
        [ProtoMember(1)] public p_player player_info;
    }
    [ProtoContract] public partial class m_player_gold_hand_state_tos : Extensible { }
    [ProtoContract]
    public partial class m_player_gold_hand_state_toc : Extensible
    {
        /// <summary>
        /// The state reply carries both times and max_times, while m_player_gold_hand_toc returns
        /// only times, so max_times has to come from the state reply.
        /// </summary>
        [ProtoMember(1)] public int times;
        [ProtoMember(2)] public int max_times;
    }
    [ProtoContract] public partial class m_player_gold_hand_tos : Extensible { }
    [ProtoContract]
    public partial class m_player_gold_hand_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public int times;
        [ProtoMember(3)] public List<p_player> player_change = new List<p_player>();
    }
    [ProtoContract]
    public partial class m_player_change_name_tos : Extensible
    {
        /// <summary>
        /// name is null if unset; m_player_change_name_toc returns a name at field 2, after result.
        /// </summary>
        [ProtoMember(1)] public string name;
    }
    [ProtoContract]
    public partial class m_player_change_name_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public string name;
    }
    [ProtoContract]
    public partial class m_player_change_avatar_tos : Extensible
    {
        [ProtoMember(1)] public int avatar;
    }
    [ProtoContract]
    public partial class m_player_change_avatar_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public int avatar;
    }
    [ProtoContract] public partial class m_player_power_info_tos : Extensible { }
    [ProtoContract]
    public partial class m_player_power_info_toc : Extensible
    {
        [ProtoMember(1)] public int energy;
        [ProtoMember(2)] public int energy_max;
    }
    [ProtoContract] public partial class m_player_buy_power_tos : Extensible { }
    [ProtoContract]
    public partial class m_player_buy_power_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<p_player> player_change = new List<p_player>();
    }
    [ProtoContract] public partial class m_player_get_vip_gift_tos : Extensible { }
    [ProtoContract]
    public partial class m_player_get_vip_gift_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<p_player> player_change = new List<p_player>();
    }
    [ProtoContract]
    public partial class m_player_set_client_value_tos : Extensible
    {
        /// <summary>
        /// type chooses which value is addressed. m_player_get_client_value_tos sends only type,
        /// and its reply returns type together with value, so replies are matched by type.
        /// </summary>
        [ProtoMember(1)] public int type;
        [ProtoMember(2)] public int value;
    }
    [ProtoContract]
    public partial class m_player_set_client_value_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public int type;
        [ProtoMember(3)] public int value;
    }
    [ProtoContract]
    public partial class m_player_get_client_value_tos : Extensible
    {
        [ProtoMember(1)] public int type;
    }
    [ProtoContract]
    public partial class m_player_get_client_value_toc : Extensible
    {
        [ProtoMember(1)] public int type;
        [ProtoMember(2)] public int value;
    }
    [ProtoContract] public partial class m_player_charge_shop_buy_times_tos : Extensible { }
    [ProtoContract]
    public partial class m_player_charge_shop_buy_times_toc : Extensible
    {
        [ProtoMember(1)] public List<t_charge_shop_buy_times> buy_times = new List<t_charge_shop_buy_times>();
    }
    [ProtoContract]
    public partial class m_player_charge_shop_buy_tos : Extensible
    {
        /// <summary>
        /// Alongside the shop id, two strings are sent: order_id and check_data. Either one reads
        /// back as null when unset.
        /// </summary>
        [ProtoMember(1)] public int id;
        [ProtoMember(2)] public string order_id;
        [ProtoMember(3)] public string check_data;
    }
    [ProtoContract]
    public partial class m_player_charge_shop_buy_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<p_player> player_change = new List<p_player>();
        /// <summary>
        /// buy_times uses the same t_charge_shop_buy_times record (id plus times) as
        /// m_player_charge_shop_buy_times_toc.
        /// </summary>
        [ProtoMember(3)] public List<t_charge_shop_buy_times> buy_times = new List<t_charge_shop_buy_times>();
    }
    [ProtoContract] public partial class m_player_charge_state_tos : Extensible { }
    [ProtoContract]
    public partial class m_player_charge_state_toc : Extensible
    {
        /// <summary>
        /// state is a single t_charge_state and is null if absent.
        /// </summary>
        [ProtoMember(1)] public t_charge_state state;
    }
    [ProtoContract]
    public partial class m_player_charge_acc_award_tos : Extensible
    {
        [ProtoMember(1)] public int id;
    }
    [ProtoContract]
    public partial class m_player_charge_acc_award_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public int id;
        [ProtoMember(3)] public List<p_player> player_change = new List<p_player>();
    }
    [ProtoContract]
    public partial class m_player_charge_cont_award_tos : Extensible
    {
        [ProtoMember(1)] public int id;
    }
    [ProtoContract]
    public partial class m_player_charge_cont_award_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public int id;
        [ProtoMember(3)] public List<p_player> player_change = new List<p_player>();
    }
    [ProtoContract] public partial class m_player_charge_first_state_tos : Extensible { }
    [ProtoContract]
    public partial class m_player_charge_first_state_toc : Extensible
    {
        /// <summary>
        /// Unlike the charge-state reply, state here is a plain int, not a record; 0 and absent
        /// read the same.
        /// </summary>
        [ProtoMember(1)] public int state;
    }
    [ProtoContract] public partial class m_player_charge_first_get_tos : Extensible { }
    [ProtoContract]
    public partial class m_player_charge_first_get_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<p_player> player_change = new List<p_player>();
    }
    [ProtoContract]
    public partial class m_player_gift_card_tos : Extensible
    {
        [ProtoMember(1)] public string card;
    }
    [ProtoContract]
    public partial class m_player_gift_card_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<p_player> player_change = new List<p_player>();
    }
    [ProtoContract] public partial class m_player_section_charge_acc_tos : Extensible { }
    [ProtoContract]
    public partial class m_player_section_charge_acc_toc : Extensible
    {
        /// <summary>
        /// The record type declares no fields, so even when state is present its data is reachable
        /// only through Extensible.
        /// </summary>
        [ProtoMember(1)] public t_section_charge_state state;
    }
    [ProtoContract] public partial class m_player_section_charge_acc_get_award_tos : Extensible { }
    [ProtoContract]
    public partial class m_player_section_charge_acc_get_award_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<p_player> player_change = new List<p_player>();
    }
    [ProtoContract] public partial class m_player_sign_state_tos : Extensible { }
    [ProtoContract]
    public partial class m_player_sign_state_toc : Extensible
    {
        /// <summary>
        /// sign_state is a single record and is null if absent; the sign and sign_old replies carry
        /// the same type at field 2.
        /// </summary>
        [ProtoMember(1)] public t_player_sign_state sign_state;
    }
    [ProtoContract] public partial class m_player_sign_tos : Extensible { }
    [ProtoContract]
    public partial class m_player_sign_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public t_player_sign_state sign_state;
        [ProtoMember(3)] public List<p_player> player_change = new List<p_player>();
    }
    [ProtoContract]
    public partial class m_player_sign_old_tos : Extensible
    {
        /// <summary>
        /// m_player_sign_tos sends no fields, while this message names a specific day.
        /// </summary>
        [ProtoMember(1)] public int day;
    }
    [ProtoContract]
    public partial class m_player_sign_old_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public t_player_sign_state sign_state;
        [ProtoMember(3)] public List<p_player> player_change = new List<p_player>();
    }
    [ProtoContract]
    public partial class m_player_sign_get_treasure_tos : Extensible
    {
        /// <summary>
        /// The reply does not repeat treasure_id; it carries only result and player_change.
        /// </summary>
        [ProtoMember(1)] public int treasure_id;
    }
    [ProtoContract]
    public partial class m_player_sign_get_treasure_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<p_player> player_change = new List<p_player>();
    }
    [ProtoContract] public partial class m_player_charge_info_toc : Extensible { }
}
