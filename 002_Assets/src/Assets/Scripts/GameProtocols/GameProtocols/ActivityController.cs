namespace control
{
    public class ActivityController : control.Controller
    {
        public ActivityController()
            : base(true)
        {
        }

        public override model.Model PaketMessageHandler(mypacket.PacketType eType)
        {
            return null;
        }
    }
}
