namespace control
{
    public class DungeonController : control.Controller
    {
        public DungeonController()
            : base(true)
        {
        }

        public override model.Model PaketMessageHandler(mypacket.PacketType eType)
        {
            return null;
        }
    }
}
