namespace control
{
    public class ArenaController : control.Controller
    {
        public ArenaController()
            : base(true)
        {
        }

        public override model.Model PaketMessageHandler(mypacket.PacketType eType)
        {
            return null;
        }
    }
}
