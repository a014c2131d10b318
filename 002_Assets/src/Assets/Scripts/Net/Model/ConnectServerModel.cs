/*
 * Runs the account login in two phases with one class. Built with an address, its Update points
 * MyNetManager at that ip and port and sends the auth request with UserInfo's account fields.
 * Built empty and filled by setData, its Update handles the auth reply instead. Only whether
 * message is still null decides which phase runs. On a succeeding result it sends the start-up
 * requests for player, heroes, formation, backpack, guild, mail, sign-in and activities, then
 * shows the loading screen and calls LoadScene(2); any other result shows its server notice.
 */
using System.IO;

namespace model
{
    /// <summary>
    /// 进入游戏: queued by UIGateway.EnterGame, connects MyNetManager to the server and authenticates with UserInfo's account;
    /// made by AccountController for the reply: on success asks for the player info and loads the main scene,
    /// else shows the server notice over the gateway.
    /// </summary>
    public class ConnectServerModel : Model
    {
        /// <summary>
        /// Set only by the two-argument constructor; the reply instance leaves them unset.
        /// </summary>
        string _ip;
        int _port;
        /// <summary>
        /// Stays null until setData runs; while it is null, Update takes the sending branch.
        /// </summary>
        proto.m_account_auth_toc message;

        public ConnectServerModel()
        {
        }

        public ConnectServerModel(string ip, int port)
        {
            _ip = ip;
            _port = port;
        }

        public override bool Update()
        {
            if (message == null)
            {
                UserInfo user = mySingleton<UserInfo>.Instance;
                // The address is written before Send is called, so the request goes to the chosen
                // server.
                mySingleton<MyNetManager>.Instance.ip = _ip;
                mySingleton<MyNetManager>.Instance.port = _port;
                mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Account_Auth, new proto.m_account_auth_tos {
                    accid = user.accid, timestamp = user.timestamp, safecode = user.safecode, server_id = user.server_id }, true);
            }
            else if (message.result == (int)proto.ResultTips.succeed)
            {
                // Every data request is sent before the scene load starts, so their replies can
                // arrive while the loading screen is up.
                mySingleton<MyNetManager>.Instance.playerController.GetPlayerInfo();
                mySingleton<MyChargeManager>.Instance.InitTrackDetector();
                mySingleton<MyChargeManager>.Instance.InitOnStart();
                mySingleton<MyNetManager>.Instance.heroController.GetHeroList();
                mySingleton<MyNetManager>.Instance.heroController.GetFormation();
                mySingleton<MyNetManager>.Instance.goodsController.GetGoodsList(GoodsLocation.Backpack);
                mySingleton<MyNetManager>.Instance.guildController.getGuildInfo();
                mySingleton<MyArenaManager>.Instance.SetDirty();
                mySingleton<MyNetManager>.Instance.mailController.GetMailList();
                mySingleton<MyNetManager>.Instance.playerController.GetSignInfo();
                mySingleton<MyNetManager>.Instance.activitycontroller.GetLoginAwardState();
                mySingleton<MyNetManager>.Instance.activitycontroller.GetLuckyState();
                mySingleton<MyNetManager>.Instance.activitycontroller.MazeState();
                (mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_Loading, (int)LayerDepth.NormalUI) as UILoading).LoadScene(2);
            }
            else
            {
                // A failure keeps the player on the current screen and only shows the notice.
                mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));
            }
            return false;
        }

        public override void setData(MemoryStream stream)
        {
            message = new proto.m_account_auth_toc();
            // Deserializes into the instance created just above; the return value is not used.
            mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog((int)mypacket.PacketType.Account_Auth, message, 2);
        }
    }
}
