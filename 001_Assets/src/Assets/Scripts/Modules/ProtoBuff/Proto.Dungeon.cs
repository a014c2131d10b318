/*
 * Declares protobuf-net contracts for dungeons: an enter request that nests a p_dungeon_formation,
 * and a finish exchange whose reply carries drops, hero records and player changes. There is also
 * a state listing, a treasure state and open pair, and farm and reset pairs with no fields. The
 * finish reply reuses p_dungeon_drops, p_hero and p_player from the common contracts.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
    [ProtoContract]
    public partial class t_dungeon_state : Extensible
    {
        [ProtoMember(1)] public int dungeon_id;
    }
    [ProtoContract]
    public partial class m_dungeon_enter_tos : Extensible
    {
        [ProtoMember(1)] public int battle_type;
        [ProtoMember(2)] public int dungeon_id;
        /// <summary>
        /// Nested message with no initializer: a request built without setting it omits tag 3, and
        /// a decoded one leaves it null.
        /// </summary>
        [ProtoMember(3)] public p_dungeon_formation formation;
    }
    [ProtoContract]
    public partial class m_dungeon_enter_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public int battle_type;
        [ProtoMember(3)] public int dungeon_id;
    }
    [ProtoContract]
    public partial class m_dungeon_finish_tos : Extensible
    {
        [ProtoMember(1)] public int battle_result;
    }
    [ProtoContract]
    public partial class m_dungeon_finish_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public int battle_result;
        /// <summary>
        /// Three repeated fields of different common types; each starts empty and fills in wire
        /// order, so a reply with no drops still yields a usable empty list.
        /// </summary>
        [ProtoMember(3)] public List<p_dungeon_drops> drops = new List<p_dungeon_drops>();
        [ProtoMember(4)] public List<p_hero> hero_list = new List<p_hero>();
        [ProtoMember(5)] public List<p_player> player_change = new List<p_player>();
    }
    [ProtoContract] public partial class m_dungeon_state_tos : Extensible { }
    [ProtoContract]
    public partial class m_dungeon_state_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public List<t_dungeon_state> dungeon_state = new List<t_dungeon_state>();
    }
    [ProtoContract] public partial class m_dungeon_farm_tos : Extensible { }
    [ProtoContract] public partial class m_dungeon_farm_toc : Extensible { }
    [ProtoContract] public partial class m_dungeon_reset_tos : Extensible { }
    [ProtoContract] public partial class m_dungeon_reset_toc : Extensible { }
    [ProtoContract] public partial class m_dungeon_treasure_state_tos : Extensible { }
    [ProtoContract]
    public partial class m_dungeon_treasure_state_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        /// <summary>
        /// Treasure ids come as repeated ints; the reply to an open request echoes a single
        /// treasure_id at tag 2.
        /// </summary>
        [ProtoMember(2)] public List<int> treasure_list = new List<int>();
    }
    [ProtoContract]
    public partial class m_dungeon_treasure_open_tos : Extensible
    {
        [ProtoMember(1)] public int treasure_id;
    }
    [ProtoContract]
    public partial class m_dungeon_treasure_open_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public int treasure_id;
    }
}
