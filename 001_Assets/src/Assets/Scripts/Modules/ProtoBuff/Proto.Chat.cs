using ProtoBuf;

namespace proto
{
    [ProtoContract] public partial class t_chat_player_info : Extensible { }
    [ProtoContract] public partial class t_chat_msg : Extensible { }
    [ProtoContract] public partial class t_chat_channel_times : Extensible { }
    [ProtoContract] public partial class m_chat_notice_toc : Extensible { }
    [ProtoContract] public partial class m_chat_notice_string_toc : Extensible { }
    [ProtoContract] public partial class m_chat_chat_tos : Extensible { }
    [ProtoContract] public partial class m_chat_chat_toc : Extensible { }
    [ProtoContract] public partial class m_chat_msg_toc : Extensible { }
    [ProtoContract] public partial class m_chat_channel_open_tos : Extensible { }
    [ProtoContract] public partial class m_chat_channel_open_toc : Extensible { }
    [ProtoContract] public partial class m_chat_channel_close_tos : Extensible { }
    [ProtoContract] public partial class m_chat_channel_close_toc : Extensible { }
    [ProtoContract] public partial class m_chat_has_new_toc : Extensible { }
    [ProtoContract] public partial class m_chat_black_list_get_tos : Extensible { }
    [ProtoContract] public partial class m_chat_black_list_get_toc : Extensible { }
    [ProtoContract] public partial class m_chat_black_list_set_tos : Extensible { }
    [ProtoContract] public partial class m_chat_black_list_set_toc : Extensible { }
    [ProtoContract] public partial class m_chat_black_list_cancel_tos : Extensible { }
    [ProtoContract] public partial class m_chat_black_list_cancel_toc : Extensible { }
}
