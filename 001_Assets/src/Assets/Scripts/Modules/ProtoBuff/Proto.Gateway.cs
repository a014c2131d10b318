using ProtoBuf;

namespace proto
{
    [ProtoContract] public partial class t_gateway_server : Extensible { }
    [ProtoContract] public partial class m_gateway_account_login_tos : Extensible { }
    [ProtoContract] public partial class m_gateway_account_login_toc : Extensible { }
    [ProtoContract] public partial class m_gateway_server_list_tos : Extensible { }
    [ProtoContract] public partial class m_gateway_server_list_toc : Extensible { }
}
