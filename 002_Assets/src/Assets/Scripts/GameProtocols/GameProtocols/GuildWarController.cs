namespace control
{
    public class GuildWarController : control.Controller
    {
        public GuildWarController()
            : base(true)
        {
        }

        public override model.Model PaketMessageHandler(mypacket.PacketType eType)
        {
            return null;
        }
    }
}
