/*
 * Declares the rank messages: the request carries an int rank_id as field 1, and the reply an int
 * result as field 1.
 */
using ProtoBuf;

namespace proto
{
    [ProtoContract] public partial class t_rank_info : Extensible { }
    [ProtoContract]
    public partial class m_rank_info_tos : Extensible
    {
        [ProtoMember(1)] public int rank_id;
    }
    [ProtoContract]
    public partial class m_rank_info_toc : Extensible
    {
        [ProtoMember(1)] public int result;
    }
    /// <summary>
    /// RankType starts at 1, not 0.
    /// </summary>
    [ProtoContract] public enum RankType { level = 1, power = 2, hero = 3 }
}
