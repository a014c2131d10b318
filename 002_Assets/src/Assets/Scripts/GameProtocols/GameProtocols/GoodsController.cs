namespace control
{
    public class GoodsController : control.Controller
    {
        public GoodsController()
            : base(true)
        {
        }

        public override model.Model PaketMessageHandler(mypacket.PacketType eType)
        {
            return null;
        }
    }
}
