/*
 * protobuf-net contracts for the tower messages: one class per request or reply name, each with
 * its wire fields. All derive from Extensible, so unknown fields survive a read and a write.
 * Fields are matched on the wire by their ProtoMember tag, not by name or order, so a tag must
 * never be reused for another meaning. Several replies carry fields with the same names as their
 * request's, such as stage, battle_type and dungeon_id.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
    [ProtoContract]
    public partial class m_tower_team_tos : Extensible
    {
        [ProtoMember(1)] public int stage;
    }
    [ProtoContract]
    public partial class m_tower_team_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public int stage;
        [ProtoMember(3)] public string nick;
        [ProtoMember(4)] public int level;
        [ProtoMember(5)] public int force;
    }
    [ProtoContract] public partial class m_tower_info_tos : Extensible { }
    [ProtoContract]
    public partial class m_tower_info_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public int stage;
        [ProtoMember(3)] public int dungeon_id;
        [ProtoMember(4)] public int chest;
    }
    [ProtoContract]
    public partial class m_tower_enter_tos : Extensible
    {
        [ProtoMember(1)] public int battle_type;
        [ProtoMember(2)] public int dungeon_id;
        /// <summary>
        /// A nested message. It stays null unless it is set, and a null member is simply not
        /// written.
        /// </summary>
        [ProtoMember(3)] public p_dungeon_formation formation;
    }
    [ProtoContract]
    public partial class m_tower_enter_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public int battle_type;
        [ProtoMember(3)] public int dungeon_id;
    }
    [ProtoContract]
    public partial class m_tower_battle_info_tos : Extensible
    {
        [ProtoMember(1)] public int battle_result;
        [ProtoMember(2)] public int stage;
        /// <summary>
        /// Both lists start empty and are sent as repeated fields; an empty list adds nothing to
        /// the message.
        /// </summary>
        [ProtoMember(3)] public List<p_hero_attr> hero_list = new List<p_hero_attr>();
        [ProtoMember(4)] public List<p_hero_attr> mon_list = new List<p_hero_attr>();
        [ProtoMember(5)] public p_attr_check attr_check;
    }
    [ProtoContract]
    public partial class m_tower_battle_info_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public int battle_result;
        [ProtoMember(3)] public int stage;
        /// <summary>
        /// The lists start empty, so a reply read without these fields still has usable, empty
        /// lists.
        /// </summary>
        [ProtoMember(4)] public List<p_player> player_change = new List<p_player>();
        [ProtoMember(5)] public List<p_dungeon_drops> drops = new List<p_dungeon_drops>();
    }
    [ProtoContract] public partial class m_tower_open_treasure_tos : Extensible { }
    [ProtoContract]
    public partial class m_tower_open_treasure_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<p_player> player_change = new List<p_player>();
        [ProtoMember(3)] public List<p_goods_type_list> goods_type_list = new List<p_goods_type_list>();
    }
    [ProtoContract] public partial class m_tower_reset_tos : Extensible { }
    [ProtoContract]
    public partial class m_tower_reset_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<p_player> player_change = new List<p_player>();
    }
}
