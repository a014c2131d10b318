/*
 * Declares hero-related protobuf-net messages as ..._tos/_toc pairs. Pairs that declare no fields
 * pass any content through as Extensible unknown data. Each ..._toc that declares fields, apart
 * from the list and formation replies, puts an int result at field 1. Single message-typed fields
 * such as hero are null when absent, while list fields start out empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
    [ProtoContract] public partial class m_hero_get_hero_list_tos : Extensible { }
    [ProtoContract]
    public partial class m_hero_get_hero_list_toc : Extensible
    {
        /// <summary>
        /// Holds every p_hero the message carries, in wire order; an empty reply leaves an empty
        /// list, not null.
        /// </summary>
        [ProtoMember(1)] public List<p_hero> heros = new List<p_hero>();
    }
    [ProtoContract] public partial class m_hero_get_formation_tos : Extensible { }
    [ProtoContract]
    public partial class m_hero_get_formation_toc : Extensible
    {
        [ProtoMember(1)] public List<p_hero_formation> formations = new List<p_hero_formation>();
    }
    [ProtoContract] public partial class m_hero_set_formation_tos : Extensible { }
    [ProtoContract] public partial class m_hero_set_formation_toc : Extensible { }
    [ProtoContract]
    public partial class m_hero_equip_tos : Extensible
    {
        /// <summary>
        /// m_hero_equip_toc repeats hero_id and goods_id at fields 2 and 3, one higher than here,
        /// because result takes field 1 there.
        /// </summary>
        [ProtoMember(1)] public int hero_id;
        [ProtoMember(2)] public int goods_id;
    }
    [ProtoContract]
    public partial class m_hero_equip_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public int hero_id;
        [ProtoMember(3)] public int goods_id;
    }
    [ProtoContract] public partial class m_hero_unequip_tos : Extensible { }
    [ProtoContract] public partial class m_hero_unequip_toc : Extensible { }
    [ProtoContract] public partial class m_hero_upgrade_star_tos : Extensible { }
    [ProtoContract] public partial class m_hero_upgrade_star_toc : Extensible { }
    [ProtoContract]
    public partial class m_hero_use_card_tos : Extensible
    {
        /// <summary>
        /// goods_id and goods_tid are separate fields, and neither is derived from the other in
        /// this code.
        /// </summary>
        [ProtoMember(1)] public int goods_id;
        [ProtoMember(2)] public int goods_tid;
    }
    [ProtoContract]
    public partial class m_hero_use_card_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        /// <summary>
        /// hero is one p_hero rather than a list, so it is null when the field is absent and has to
        /// be checked before use.
        /// </summary>
        [ProtoMember(2)] public p_hero hero;
        [ProtoMember(3)] public int stone_tid;
        [ProtoMember(4)] public int stone_num;
    }
    [ProtoContract]
    public partial class m_hero_upgrade_skill_tos : Extensible
    {
        [ProtoMember(1)] public int hero_id;
        [ProtoMember(2)] public int skill_id;
    }
    [ProtoContract]
    public partial class m_hero_upgrade_skill_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public p_hero hero;
        [ProtoMember(3)] public int skill_point;
        /// <summary>
        /// player_change is a list of p_player entries; when none are sent it stays empty.
        /// </summary>
        [ProtoMember(4)] public List<p_player> player_change = new List<p_player>();
    }
    [ProtoContract] public partial class m_hero_buy_skill_point_tos : Extensible { }
    [ProtoContract]
    public partial class m_hero_buy_skill_point_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public int skill_point;
        [ProtoMember(3)] public List<p_player> player_change = new List<p_player>();
    }
}
