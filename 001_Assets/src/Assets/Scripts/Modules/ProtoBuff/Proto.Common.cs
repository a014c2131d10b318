/*
 * Declares protobuf-net contracts shared by the other message files: a player snapshot, hero
 * records at several levels of detail, formations, drop and goods entries, an attribute check
 * built from parallel lists, and the ResultTips enum. Module replies embed these types, such as
 * p_player in player_change lists and p_hero_base inside arena targets, so a tag change here
 * alters every message that nests them. Some types declare no fields.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
    [ProtoContract]
    public partial class p_player : Extensible
    {
        /// <summary>
        /// Tags, not declaration order, fix each field's identity on the wire: exp is tag 1 and id
        /// is tag 3 here, so reordering lines is harmless but renumbering breaks decoding against a
        /// peer.
        /// </summary>
        [ProtoMember(1)] public int exp;
        [ProtoMember(2)] public int coin;
        [ProtoMember(3)] public int id;
        /// <summary>
        /// Strings have no initializer, so an absent name decodes as null rather than an empty
        /// string.
        /// </summary>
        [ProtoMember(4)] public string name;
        [ProtoMember(5)] public int head;
        [ProtoMember(6)] public int gold;
        [ProtoMember(7)] public int level;
        [ProtoMember(8)] public int exp_max;
        [ProtoMember(9)] public int vip_level;
        [ProtoMember(10)] public int energy;
        [ProtoMember(11)] public int energy_max;
        [ProtoMember(12)] public int last_vip_gift_time;
    }
    [ProtoContract] public partial class p_hero_skill : Extensible { }
    [ProtoContract]
    public partial class p_hero_equip : Extensible
    {
        [ProtoMember(1)] public int id;
    }
    [ProtoContract]
    public partial class p_hero : Extensible
    {
        [ProtoMember(1)] public int id;
        [ProtoMember(2)] public int hero_tid;
        [ProtoMember(3)] public int level;
        [ProtoMember(4)] public int star;
        [ProtoMember(5)] public int color;
        [ProtoMember(6)] public int exp;
        [ProtoMember(7)] public int exp_max;
        [ProtoMember(8)] public int battle_force;
        [ProtoMember(9)] public int hp;
        [ProtoMember(10)] public int phy_att;
        [ProtoMember(11)] public int phy_def;
        [ProtoMember(12)] public int mag_def;
        [ProtoMember(13)] public int phy_break;
        [ProtoMember(14)] public int mag_break;
        [ProtoMember(15)] public int crit;
        [ProtoMember(16)] public int crit_avoid;
        [ProtoMember(17)] public int dodge;
        [ProtoMember(18)] public int hit;
        [ProtoMember(19)] public int hp_recover;
        [ProtoMember(20)] public int energy_recover;
        /// <summary>
        /// Equipment entries nest p_hero_equip, which carries only an id at tag 1.
        /// </summary>
        [ProtoMember(21)] public List<p_hero_equip> equips = new List<p_hero_equip>();
    }
    [ProtoContract]
    public partial class p_hero_base : Extensible
    {
        /// <summary>
        /// A lighter hero record: tags 1 to 5 hold the same kinds of int values as tags 1 to 5 of
        /// p_hero, with the id named hero_id.
        /// </summary>
        [ProtoMember(1)] public int hero_id;
        [ProtoMember(2)] public int hero_tid;
        [ProtoMember(3)] public int level;
        [ProtoMember(4)] public int star;
        [ProtoMember(5)] public int color;
    }
    [ProtoContract]
    public partial class p_hero_attr : Extensible
    {
        [ProtoMember(1)] public int hero_id;
        [ProtoMember(2)] public int hp;
        [ProtoMember(3)] public int energy;
    }
    [ProtoContract]
    public partial class p_hero_formation : Extensible
    {
        [ProtoMember(1)] public int type;
        [ProtoMember(2)] public List<int> heroid = new List<int>();
    }
    [ProtoContract] public partial class p_dungeon_battle_info : Extensible { }
    [ProtoContract]
    public partial class p_dungeon_formation : Extensible
    {
        [ProtoMember(1)] public int type;
        /// <summary>
        /// Matches p_hero_formation field for field; m_dungeon_enter_tos uses this type, not the
        /// hero one.
        /// </summary>
        [ProtoMember(2)] public List<int> heroid = new List<int>();
    }
    [ProtoContract]
    public partial class p_dungeon_drops : Extensible
    {
        [ProtoMember(1)] public int goods_tid;
        [ProtoMember(2)] public int num;
    }
    [ProtoContract] public partial class p_dungeon_stage_drops : Extensible { }
    [ProtoContract] public partial class p_dungeon_dungeon_drops : Extensible { }
    [ProtoContract]
    public partial class p_goods_goods_info : Extensible
    {
        [ProtoMember(1)] public int id;
        [ProtoMember(2)] public int goods_tid;
        [ProtoMember(3)] public int num;
        [ProtoMember(4)] public int strengthen;
        [ProtoMember(5)] public int star;
        [ProtoMember(6)] public int exp;
        [ProtoMember(7)] public int hero_id;
    }
    [ProtoContract]
    public partial class p_goods_list : Extensible
    {
        [ProtoMember(1)] public int goods_id;
        [ProtoMember(2)] public int num;
    }
    [ProtoContract]
    public partial class p_goods_type_list : Extensible
    {
        [ProtoMember(1)] public int goods_tid;
        [ProtoMember(2)] public int num;
    }
    [ProtoContract]
    public partial class p_shop_goods : Extensible
    {
        [ProtoMember(1)] public int goods_tid;
        [ProtoMember(2)] public int num;
    }
    [ProtoContract] public partial class p_battle_record_event : Extensible { }
    [ProtoContract] public partial class p_battle_record_skill : Extensible { }
    [ProtoContract] public partial class p_battle_record : Extensible { }
    [ProtoContract]
    public partial class p_attr_check : Extensible
    {
        /// <summary>
        /// The five lists are independent repeated fields, and nothing in the contract keeps their
        /// lengths equal, so a reader that pairs them by index must check counts. For example, with
        /// hero_id_list [7, 9], each before and after list needs two entries to line up.
        /// </summary>
        [ProtoMember(1)] public List<int> hero_id_list = new List<int>();
        [ProtoMember(2)] public List<int> att_before_list = new List<int>();
        [ProtoMember(3)] public List<int> att_after_list = new List<int>();
        [ProtoMember(4)] public List<int> hp_before_list = new List<int>();
        [ProtoMember(5)] public List<int> hp_after_list = new List<int>();
    }
    /// <summary>
    /// ProtoContract on an enum lets protobuf-net encode it as its integer value; only the four
    /// listed values are named.
    /// </summary>
    [ProtoContract]
    public enum ResultTips
    {
        succeed = 1,
        /// <summary>
        /// Named codes jump to 101 after succeed at 1, so values 2 to 100 have no name in this
        /// enum.
        /// </summary>
        cannt_open_maze = 101,
        maze_hp_used_up = 102,
        maze_roll_times_used_up = 103,
    }
}
