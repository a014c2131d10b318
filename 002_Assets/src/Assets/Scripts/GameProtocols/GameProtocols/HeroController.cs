namespace control
{
    public class HeroController : control.Controller
    {
        public HeroController()
            : base(true)
        {
        }

        public override model.Model PaketMessageHandler(mypacket.PacketType eType)
        {
            return null;
        }
    }
}
