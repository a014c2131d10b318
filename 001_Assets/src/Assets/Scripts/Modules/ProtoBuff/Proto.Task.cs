/*
 * protobuf-net message contracts for tasks. Each class derives from Extensible, so fields a reader
 * does not know are kept and written back. The number in ProtoMember is the wire tag, so changing
 * it breaks messages already exchanged.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
    [ProtoContract] public partial class t_task_content : Extensible { }
    [ProtoContract] public partial class t_task : Extensible { }
    [ProtoContract] public partial class t_task_update : Extensible { }
    [ProtoContract] public partial class m_task_list_tos : Extensible { }
    [ProtoContract]
    public partial class m_task_list_toc : Extensible
    {
        [ProtoMember(1)] public int result;
    }
    [ProtoContract]
    public partial class m_task_finish_tos : Extensible
    {
        [ProtoMember(1)] public int task_id;
    }
    [ProtoContract]
    public partial class m_task_finish_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        /// <summary>
        /// Starts as an empty list, so it is not null even when no entries arrive.
        /// </summary>
        [ProtoMember(2)] public List<p_player> player_change = new List<p_player>();
    }
    [ProtoContract] public partial class m_task_update_toc : Extensible { }
    [ProtoContract] public partial class t_task_update_item : Extensible { }
}
