/*
 * Declares protobuf-net contracts for goods: listing by location, using, strengthening, star
 * upgrades, and shops with buy, refresh and sell. It also covers a treasure box, composing,
 * opening boxes and resolving. Most pairs send ids and counts and get back an int result with a
 * p_player change list. Shop and treasure box replies nest t_goods_shop_info or
 * t_goods_treasurebox_info, and the star upgrade request carries p_goods_list entries, each
 * pairing a goods id with a count.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
    [ProtoContract] public partial class t_goods_use_one : Extensible { }
    [ProtoContract]
    public partial class t_goods_shop_info : Extensible
    {
        [ProtoMember(1)] public int shop_id;
        [ProtoMember(2)] public int refresh_time;
        [ProtoMember(3)] public int refresh_times;
        [ProtoMember(4)] public int disappear_time;
        /// <summary>
        /// Shop entries use p_shop_goods from the common contracts; decoding appends to the list,
        /// so entries arrive in wire order and repeated goods_tid values are kept.
        /// </summary>
        [ProtoMember(5)] public List<p_shop_goods> shop_goods = new List<p_shop_goods>();
    }
    [ProtoContract]
    public partial class t_goods_treasurebox_info : Extensible
    {
        [ProtoMember(1)] public int free_times;
        [ProtoMember(2)] public int cost;
    }
    [ProtoContract]
    public partial class m_goods_get_goods_list_tos : Extensible
    {
        /// <summary>
        /// The matching reply carries only goods_info and no location field.
        /// </summary>
        [ProtoMember(1)] public int location;
    }
    [ProtoContract]
    public partial class m_goods_get_goods_list_toc : Extensible
    {
        [ProtoMember(1)] public List<p_goods_goods_info> goods_info = new List<p_goods_goods_info>();
    }
    [ProtoContract]
    public partial class m_goods_use_tos : Extensible
    {
        [ProtoMember(1)] public int goods_id;
        [ProtoMember(2)] public int num;
    }
    [ProtoContract]
    public partial class m_goods_use_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<p_player> player_change = new List<p_player>();
    }
    [ProtoContract]
    public partial class m_goods_strengthen_tos : Extensible
    {
        [ProtoMember(1)] public int goods_id;
        [ProtoMember(2)] public int strengthen;
    }
    [ProtoContract]
    public partial class m_goods_strengthen_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public int goods_id;
        [ProtoMember(3)] public List<p_player> player_change = new List<p_player>();
    }
    [ProtoContract]
    public partial class m_goods_upgrade_star_tos : Extensible
    {
        [ProtoMember(1)] public int goods_id;
        /// <summary>
        /// Material goods are given as p_goods_list pairs of goods_id and num; for example, two
        /// entries {goods_id 5, num 3} and {goods_id 8, num 1} are written as two tagged
        /// submessages in that order.
        /// </summary>
        [ProtoMember(2)] public List<p_goods_list> goods_list = new List<p_goods_list>();
    }
    [ProtoContract]
    public partial class m_goods_upgrade_star_toc : Extensible
    {
        /// <summary>
        /// Tag order differs from sibling replies: goods_id is tag 1 and result is tag 2 here.
        /// Decoding matches by number, so this type must keep that numbering even though other
        /// replies put result first.
        /// </summary>
        [ProtoMember(1)] public int goods_id;
        [ProtoMember(2)] public int result;
        [ProtoMember(3)] public List<p_player> player_change = new List<p_player>();
    }
    [ProtoContract]
    public partial class m_goods_shop_info_tos : Extensible
    {
        [ProtoMember(1)] public int shop_id;
    }
    [ProtoContract]
    public partial class m_goods_shop_info_toc : Extensible
    {
        /// <summary>
        /// A single nested shop record, null if the reply omits it; the refresh reply carries the
        /// same type at tag 3, after its result and player changes.
        /// </summary>
        [ProtoMember(1)] public t_goods_shop_info shop_info;
    }
    [ProtoContract]
    public partial class m_goods_shop_buy_tos : Extensible
    {
        [ProtoMember(1)] public int shop_id;
        [ProtoMember(2)] public int goods_tid;
    }
    [ProtoContract]
    public partial class m_goods_shop_buy_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public int shop_id;
        [ProtoMember(3)] public List<p_player> player_change = new List<p_player>();
    }
    [ProtoContract]
    public partial class m_goods_shop_refresh_tos : Extensible
    {
        [ProtoMember(1)] public int shop_id;
    }
    [ProtoContract]
    public partial class m_goods_shop_refresh_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<p_player> player_change = new List<p_player>();
        [ProtoMember(3)] public t_goods_shop_info shop_info;
    }
    [ProtoContract]
    public partial class m_goods_shop_sell_tos : Extensible
    {
        [ProtoMember(1)] public int goods_id;
        [ProtoMember(2)] public int num;
    }
    [ProtoContract]
    public partial class m_goods_shop_sell_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<p_player> player_change = new List<p_player>();
    }
    [ProtoContract] public partial class m_goods_treasurebox_info_tos : Extensible { }
    [ProtoContract]
    public partial class m_goods_treasurebox_info_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        /// <summary>
        /// treasurebox_info is null when omitted; free_times and cost inside it decode to 0 when
        /// absent, since protobuf-net leaves missing ints at their default.
        /// </summary>
        [ProtoMember(2)] public t_goods_treasurebox_info treasurebox_info;
    }
    [ProtoContract] public partial class m_goods_treasurebox_open_tos : Extensible { }
    [ProtoContract]
    public partial class m_goods_treasurebox_open_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<p_player> player_change = new List<p_player>();
        [ProtoMember(3)] public List<p_goods_type_list> goods_type_list = new List<p_goods_type_list>();
    }
    [ProtoContract]
    public partial class m_goods_compose_tos : Extensible
    {
        [ProtoMember(1)] public int goods_tid;
        [ProtoMember(2)] public int num;
    }
    [ProtoContract]
    public partial class m_goods_compose_toc : Extensible
    {
        [ProtoMember(1)] public int result;
    }
    [ProtoContract]
    public partial class m_goods_open_box_tos : Extensible
    {
        [ProtoMember(1)] public int goods_id;
    }
    [ProtoContract]
    public partial class m_goods_open_box_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        /// <summary>
        /// Both the treasure box and open-box replies carry goods_type_list and player_change, but
        /// at swapped tags (3 and 2 versus 2 and 3), so the two types cannot share a decoder by
        /// tag.
        /// </summary>
        [ProtoMember(2)] public List<p_goods_type_list> goods_type_list = new List<p_goods_type_list>();
        [ProtoMember(3)] public List<p_player> player_change = new List<p_player>();
    }
    [ProtoContract]
    public partial class m_goods_shop_open_toc : Extensible
    {
        [ProtoMember(1)] public int shop_id;
    }
    [ProtoContract]
    public partial class m_goods_resolve_tos : Extensible
    {
        [ProtoMember(1)] public int goods_id;
    }
    [ProtoContract]
    public partial class m_goods_resolve_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<p_player> player_change = new List<p_player>();
    }
    /// <summary>
    /// Only two members, with values 14 and 15; protobuf-net encodes the enum by these integer
    /// values, so renumbering them changes what is sent.
    /// </summary>
    [ProtoContract] public enum EquipType { fashion = 14, ornament = 15 }
}
