/*
 * Declares protobuf-net contracts for an account check exchange and an auth exchange: the auth
 * request carries four tagged fields, and its reply carries one int result.
 */
using ProtoBuf;

namespace proto
{
    [ProtoContract] public partial class m_account_check_tos : Extensible { }
    [ProtoContract] public partial class m_account_check_toc : Extensible { }
    [ProtoContract]
    public partial class m_account_auth_tos : Extensible
    {
        [ProtoMember(1)] public string accid;
        [ProtoMember(2)] public string timestamp;
        [ProtoMember(3)] public string safecode;
        [ProtoMember(4)] public int server_id;
    }
    [ProtoContract]
    public partial class m_account_auth_toc : Extensible
    {
        [ProtoMember(1)] public int result;
    }
}
