using ProtoBuf;

namespace proto
{
    [ProtoContract] public partial class m_account_check_tos : Extensible { }
    [ProtoContract] public partial class m_account_check_toc : Extensible { }
    [ProtoContract] public partial class m_account_auth_tos : Extensible { }
    [ProtoContract] public partial class m_account_auth_toc : Extensible { }
}
