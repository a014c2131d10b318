namespace control
{
    /// <summary>
    /// 协议控制器: sends a module's requests through MyNetManager and names the model that parses each of its replies.
    /// </summary>
    public abstract class Controller
    {
        /// <summary>Every controller passes true; the flag has no other use.</summary>
        protected Controller(bool bRegister)
        {
        }

        /// <summary>A new model for a packet of this module, or null when the id is not one of its.</summary>
        public abstract model.Model PaketMessageHandler(mypacket.PacketType eType);
    }
}
