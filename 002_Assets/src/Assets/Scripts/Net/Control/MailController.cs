/*
 * Sends mail list, read and attachment requests to MyNetManager and maps four mail packet types to
 * reply models. Mail_Has_New is only mapped, since no method here sends it.
 */
namespace control
{
    public class MailController : control.Controller
    {
        public MailController()
            : base(true)
        {
        }

        public override model.Model PaketMessageHandler(mypacket.PacketType eType)
        {
            switch (eType)
            {
                case mypacket.PacketType.Mail_List: return new model.MailListModel();
                case mypacket.PacketType.Mail_Read: return new model.MailReadModel();
                case mypacket.PacketType.Mail_Get_Attachment: return new model.MailGetAttachmentModel();
                case mypacket.PacketType.Mail_Has_New: return new model.MailHasNewModel();
            }
            return null;
        }

        public void GetMailList()
        {
            // The list fetch sends an empty m_mail_list_tos rather than no body, and passes false,
            // as ReadMail does.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Mail_List, new proto.m_mail_list_tos(), false);
        }

        public void ReadMail(int mailId)
        {
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Mail_Read, new proto.m_mail_read_tos { id = mailId }, false);
        }

        public void GetAttachments(int mailId)
        {
            // Taking attachments is the one mail request here that passes true.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Mail_Get_Attachment, new proto.m_mail_get_attachment_tos { id = mailId }, true);
        }
    }
}
