namespace control
{
    public class GuildController : control.Controller
    {
        public GuildController()
            : base(true)
        {
        }

        public override model.Model PaketMessageHandler(mypacket.PacketType eType)
        {
            return null;
        }
    }
}
