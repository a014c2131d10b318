namespace control
{
    /// <summary>The account messages: the authentication's reply goes to ConnectServerModel.</summary>
    public class AccountController : control.Controller
    {
        public AccountController()
            : base(true)
        {
        }

        public override model.Model PaketMessageHandler(mypacket.PacketType eType)
        {
            // Only the authentication reply has a model here; any other id gives null and is left
            // to other controllers.
            return eType == mypacket.PacketType.Account_Auth ? new model.ConnectServerModel() : null;
        }
    }
}
