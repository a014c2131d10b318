/*
 * Declares the mail messages. t_mail_one describes one mail: text fields, send time, a read flag,
 * coin, gold and a list of t_mail_goods_one lines. The list, read, attachment and has_new messages
 * carry either that record or a mail id. m_mail_has_new_toc has no ..._tos partner.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
    [ProtoContract]
    public partial class t_mail_goods_one : Extensible
    {
        [ProtoMember(1)] public int goods_tid;
        [ProtoMember(2)] public int goods_num;
    }
    [ProtoContract]
    public partial class t_mail_one : Extensible
    {
        [ProtoMember(1)] public int id;
        /// <summary>
        /// title, content and from are strings: an unset string is not written and reads back as
        /// null.
        /// </summary>
        [ProtoMember(2)] public string title;
        [ProtoMember(3)] public string content;
        [ProtoMember(4)] public string from;
        [ProtoMember(5)] public int send_time;
        [ProtoMember(6)] public int is_read;
        [ProtoMember(7)] public int coin;
        [ProtoMember(8)] public int gold;
        /// <summary>
        /// Each goods line pairs a goods_tid with a goods_num; a mail with no goods reads back with
        /// an empty list, not null.
        /// </summary>
        [ProtoMember(9)] public List<t_mail_goods_one> mail_goods = new List<t_mail_goods_one>();
    }
    [ProtoContract] public partial class m_mail_list_tos : Extensible { }
    [ProtoContract]
    public partial class m_mail_list_toc : Extensible
    {
        [ProtoMember(1)] public List<t_mail_one> mail_list = new List<t_mail_one>();
    }
    [ProtoContract]
    public partial class m_mail_read_tos : Extensible
    {
        [ProtoMember(1)] public int id;
    }
    [ProtoContract]
    public partial class m_mail_read_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public int id;
    }
    [ProtoContract]
    public partial class m_mail_get_attachment_tos : Extensible
    {
        [ProtoMember(1)] public int id;
    }
    [ProtoContract]
    public partial class m_mail_get_attachment_toc : Extensible
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public int id;
        [ProtoMember(3)] public List<p_player> player_change = new List<p_player>();
    }
    [ProtoContract]
    public partial class m_mail_has_new_toc : Extensible
    {
        /// <summary>
        /// This is one t_mail_one rather than a list, so it is null whenever the field is absent.
        /// </summary>
        [ProtoMember(1)] public t_mail_one mail;
    }
}
