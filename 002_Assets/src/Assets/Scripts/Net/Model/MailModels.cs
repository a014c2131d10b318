/*
 * Applies mail replies to MyMailManager and then redraws the mailbox through the shared
 * UpdateMailbox, which acts only when the mailbox is on the current layer and active. The list
 * reply and the new-mail push are stored with no result check. The read and attachment replies go
 * through Succeed first. An attachment claim also queues the player change and requests the
 * backpack again.
 */
namespace model
{
    // 邮件的回复：交给MyMailManager，打开着的邮箱刷新
    public abstract class MailReplyModel<T> : PlayerReplyModel<T> where T : new()
    {
        protected MailReplyModel(mypacket.PacketType id) : base(id) { }

        /// <summary>
        /// Static so every mail reply can call it. A mailbox that exists but is not active is left
        /// unchanged.
        /// </summary>
        protected static void UpdateMailbox()
        {
            UIMailbox ui = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_Mailbox) as UIMailbox;
            if (ui != null && ui.IsActived)
                ui.UpdateMailbox();
        }
    }

    public class MailListModel : MailReplyModel<proto.m_mail_list_toc>
    {
        public MailListModel() : base(mypacket.PacketType.Mail_List) { }

        public override bool Update()
        {
            mySingleton<MyMailManager>.Instance.InitMailList(message.mail_list);
            UpdateMailbox();
            return false;
        }
    }

    public class MailReadModel : MailReplyModel<proto.m_mail_read_toc>
    {
        public MailReadModel() : base(mypacket.PacketType.Mail_Read) { }

        public override bool Update()
        {
            if (Succeed(message.result, null))
            {
                // Runs only after a succeeding result, so a failed read leaves the mail's stored
                // state as it was.
                mySingleton<MyMailManager>.Instance.CheckOnRead(message.id, false);
                UpdateMailbox();
            }
            return false;
        }
    }

    // 领取附件：清空附件，应用玩家变化并重新拉取背包
    public class MailGetAttachmentModel : MailReplyModel<proto.m_mail_get_attachment_toc>
    {
        public MailGetAttachmentModel() : base(mypacket.PacketType.Mail_Get_Attachment) { }

        public override bool Update()
        {
            if (Succeed(message.result, message.player_change))
            {
                // The mailbox is redrawn after the attachments are marked, so it shows the updated
                // mail.
                mySingleton<MyMailManager>.Instance.CheckOnFetchAttachments(message.id, false);
                mySingleton<MyNetManager>.Instance.goodsController.GetGoodsList(GoodsLocation.Backpack);
                UpdateMailbox();
            }
            return false;
        }
    }

    // 新邮件（服务器推送）
    public class MailHasNewModel : MailReplyModel<proto.m_mail_has_new_toc>
    {
        public MailHasNewModel() : base(mypacket.PacketType.Mail_Has_New) { }

        public override bool Update()
        {
            // Pushed mail is added with no result check.
            mySingleton<MyMailManager>.Instance.AddMail(message.mail);
            UpdateMailbox();
            return false;
        }
    }
}
