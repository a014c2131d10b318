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
            return null;
        }
    }
}
