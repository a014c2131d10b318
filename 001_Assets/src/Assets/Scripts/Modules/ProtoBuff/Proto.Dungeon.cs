using ProtoBuf;

namespace proto
{
    [ProtoContract] public partial class t_dungeon_state : Extensible { }
    [ProtoContract] public partial class m_dungeon_enter_tos : Extensible { }
    [ProtoContract] public partial class m_dungeon_enter_toc : Extensible { }
    [ProtoContract] public partial class m_dungeon_finish_tos : Extensible { }
    [ProtoContract] public partial class m_dungeon_finish_toc : Extensible { }
    [ProtoContract] public partial class m_dungeon_state_tos : Extensible { }
    [ProtoContract] public partial class m_dungeon_state_toc : Extensible { }
    [ProtoContract] public partial class m_dungeon_farm_tos : Extensible { }
    [ProtoContract] public partial class m_dungeon_farm_toc : Extensible { }
    [ProtoContract] public partial class m_dungeon_reset_tos : Extensible { }
    [ProtoContract] public partial class m_dungeon_reset_toc : Extensible { }
    [ProtoContract] public partial class m_dungeon_treasure_state_tos : Extensible { }
    [ProtoContract] public partial class m_dungeon_treasure_state_toc : Extensible { }
    [ProtoContract] public partial class m_dungeon_treasure_open_tos : Extensible { }
    [ProtoContract] public partial class m_dungeon_treasure_open_toc : Extensible { }
}
