/*
 * Tests the login scene end to end: the loading bar, registering and signing in, browsing and
 * remembering servers, entering a server, retrying after a failed download, and a forced update.
 * Each test starts the web server (`StartWeb`) before loading the scene, and then acts only
 * through `PlayerLoop` text commands and screen reads. The static helpers build on one another:
 * `Run` executes commands, `Fill` and `Register` type and click on the account panel, `SignIn`
 * registers and logs in, and `Choose` picks a server from the gateway lists. The remembered server
 * id is removed before every test so that the default server is chosen afresh.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Misc.Networking.Rpc;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The login scene as the host builds it, driven through the text screen, against the web and game server
    // stand-ins on free loopback ports.
    [Collection("Engine")]
    public class LoginTests : GameServerTest
    {
        public LoginTests()
        {
            // Without this, a server chosen in an earlier test would be read back as the default
            // and change which server the start selects.
            PlayerPrefs.DeleteKey("player_server_id");
        }

        // the host's start, until the account panel shows
        static void StartLogin()
        {
            // Loads the login scene, waits up to 10 seconds for the account panel, then pauses
            // half a second before the test acts on it.
            Application.LoadLevel(LoginScene.Level);
            Assert.True(PlayerLoop.WaitUntil(() => PlayerLoop.Find("UILogin") != null, 10f));
            PlayerLoop.Wait(0.5f);
        }

        static bool Shows(string text)
        {
            // Polls the whole screen dump for up to 10 seconds. The callers pass quoted text so
            // that a message box's full label is matched.
            return PlayerLoop.WaitUntil(() => PlayerLoop.Screen().Contains(text), 10f);
        }

        static string Text(string path)
        {
            return PlayerLoop.Find(path).GetComponent<TextMesh>().text;
        }

        static void Run(params string[] commands)
        {
            // Every command must return an empty reply; the first non-empty reply fails the test
            // and skips the rest.
            foreach (string command in commands)
                Assert.Equal("", PlayerLoop.Execute(command));
        }

        static void Fill(string user, string pass)
        {
            Run("type UILogin/InputUser " + user, "type UILogin/InputPass " + pass);
        }

        static void Register(string user, string pass)
        {
            Run("click UILogin/ButtonRegister");
            Fill(user, pass);
            Run("click UILogin/ButtonOk");
        }

        static void SignIn()
        {
            // Registers, confirms the success box, then logs in with the same name and password
            // and waits for the selected-server container of the gateway.
            Register("hero", "pw");
            Assert.True(Shows("\"注册成功\""));
            Run("click ui_MessageBox/ButtonOk");
            Fill("hero", "pw");
            Run("click UILogin/ButtonLogin");
            Assert.True(PlayerLoop.WaitUntil(() => PlayerLoop.Find("UIGateway/Container_Selected") != null, 10f));
        }

        // sections: Item0 4-6服 (servers 6, 5, 4), Item1 1-3服 (servers 3, 2, 1)
        static void Choose(int section, int server)
        {
            // Opens the chooser, picks the section, then the row in it. For example, `Choose(0,
            // 2)` picks server 4, `Choose(1, 0)` server 3 and `Choose(1, 2)` server 1.
            Run("click UIGateway/Container_Selected/SelectedUIItem", "click GatewaySectionList/Item" + section, "click GatewayList/Item" + server);
        }

        [Fact]
        public void StartShowsTheProgressThenTheAccountPanelWithTheLastAvailableServer()
        {
            StartWeb();
            Application.LoadLevel(LoginScene.Level);
            // A single frame after loading, the progress bar still reads 0.00 and describes
            // fetching the server list.
            PlayerLoop.Frame();
            Assert.Contains("progress:0.00", PlayerLoop.Screen("UIGateway/Progress"));
            Assert.Equal("正在获取服务器列表…", Text("UIGateway/Progress/ProgressDesc"));

            Assert.True(PlayerLoop.WaitUntil(() => PlayerLoop.Find("UILogin") != null, 10f));
            Assert.Null(PlayerLoop.Find("UIGateway"));
            Assert.Equal(6, UIGateway.SERVER_ID);     // the last one not in maintenance (also the recommended one)
            // The start also saves the chosen server id.
            Assert.Equal(6, PlayerPrefs.GetInt("player_server_id", 0));
        }

        [Fact]
        public void RegisterAnswersRegisteredThenThatTheNameIsTaken()
        {
            StartWeb();
            StartLogin();
            Register("hero", "pw");
            Assert.True(Shows("\"注册成功\""));
            Run("click ui_MessageBox/ButtonOk");
            // After the success box the panel switches to login mode. A second registration with
            // the taken name keeps it in register mode.
            Assert.Equal("用户登陆", Text("UILogin/label"));
            Assert.NotNull(PlayerLoop.Find("UILogin/ButtonLogin"));

            Register("hero", "other");
            Assert.True(Shows("\"账号已存在\""));
            Assert.Equal("用户注册", Text("UILogin/label"));
        }

        [Fact]
        public void LoginChecksThePasswordKeepsTheAccountAndShowsTheGatewayWithTheUpdateNotice()
        {
            StartWeb();
            StartLogin();
            Register("hero", "pw");
            Assert.True(Shows("\"注册成功\""));
            Run("click ui_MessageBox/ButtonOk");

            Fill("", "pw");
            // An empty user name never reaches the web server: half a second later the log still
            // has no login request.
            Run("click UILogin/ButtonLogin", "wait 0.5");
            Assert.DoesNotContain("/account/login", ServerLog);

            Fill("hero", "bad");
            Run("click UILogin/ButtonLogin");
            Assert.True(Shows("\"账号密码不正确\""));
            Assert.NotNull(PlayerLoop.Find("UILogin/ButtonLogin"));

            Fill("hero", "pw");
            Run("click UILogin/ButtonLogin");
            Assert.True(PlayerLoop.WaitUntil(() => PlayerLoop.Find("UIGateway/Container_Selected") != null && PlayerLoop.Find("UILogin") == null, 10f));
            Assert.Equal("新版本已上线：新增公会守护与迷宫活动。", Text("ui_UpdateNotice/Notice"));
            Assert.Equal("hero", mySingleton<UserInfo>.Instance.accid);
            Assert.NotEqual("SAFE_CODE_PLACEHOLDER", mySingleton<UserInfo>.Instance.safecode);
            string saved = null;
            // The account name is also saved in the config, which is why the panel reopened below
            // is filled with it.
            SaveConfig.Get("accId", ref saved);
            Assert.Equal("hero", saved);

            StartLogin();
            Assert.Equal("hero", Text("UILogin/InputUser/inputLabel"));
            // The password field shows one asterisk per character: "pw" gives "**".
            Assert.Equal("**", Text("UILogin/InputPass/inputLabel"));
        }

        [Fact]
        public void BrowsingListsSectionsAndTheirServersAndTheChoiceIsRemembered()
        {
            StartWeb();
            StartLogin();
            SignIn();
            Run("click UIGateway/Container_Selected/SelectedUIItem");
            Assert.Null(PlayerLoop.Find("UIGateway/Container_Selected"));
            Assert.Equal("4-6服", Text("GatewaySectionList/Item0"));
            Assert.NotNull(PlayerLoop.Find("GatewaySectionList/Item0/Back"));

            Run("click GatewaySectionList/Item1");
            Assert.Equal("1-3服", Text("GatewaySectionList/Item1"));
            Assert.NotNull(PlayerLoop.Find("GatewaySectionList/Item1/Back"));
            // Row states carry their colour markup: the first two rows of section 1-3 are
            // coloured, and server 1's row is plain.
            Assert.Equal("<color=#ff3333ff>爆满</color>", Text("GatewayList/Item0/ServerState"));
            Assert.Equal("<color=#ff6633ff>火爆</color>", Text("GatewayList/Item1/ServerState"));
            Assert.Equal("1服", Text("GatewayList/Item2/ServerID"));
            Assert.Equal("流畅", Text("GatewayList/Item2/ServerState"));

            Run("click GatewayList/Item1");
            Assert.Null(PlayerLoop.Find("UIGateway/Container_List"));
            Assert.Equal("<color=#ff6633ff>冰霜</color>", Text("Container_Selected/Selected/ServerName"));
            // Item1 of section 1-3 is server 2. Choosing it closes the list, and the restart below
            // selects it again.
            Assert.Equal(2, PlayerPrefs.GetInt("player_server_id", 0));

            StartLogin();
            Assert.Equal(2, UIGateway.SERVER_ID);
        }

        [Fact]
        public void EnterAnswersAServerInMaintenanceOrFullAndConnectsToANormalOne()
        {
            StartWeb();
            StartLogin();
            SignIn();
            Run("click ui_UpdateNotice/ButtonClose");
            Choose(0, 2);
            Run("click ButtonEnter");
            Assert.True(Shows("\"服务器正在维护，请稍后再试\""));
            Run("click ui_MessageBox/ButtonOk");
            Choose(1, 0);
            Run("click ButtonEnter");
            Assert.True(Shows("\"服务器已爆满，请选择其他服务器\""));
            Run("click ui_MessageBox/ButtonOk");
            // Neither refusal sends the auth request to the game server.
            Assert.DoesNotContain("m_account_auth_tos", ServerLog);

            Choose(1, 2);
            Run("click ButtonEnter");
            // Entering server 1 points the net manager at loopback and the test server's port, and
            // the wait below checks for both the auth request and the background music download.
            Assert.Equal("127.0.0.1", mySingleton<MyNetManager>.Instance.ip);
            Assert.Equal(server.Port, mySingleton<MyNetManager>.Instance.port);
            Assert.Equal(1, mySingleton<UserInfo>.Instance.server_id);
            Assert.True(PlayerLoop.WaitUntil(() => ServerLog.Contains("m_account_auth_tos") && ServerLog.Contains("GET /cdn/sounds/mainbgm.unity3d 200"), 10f), ServerLog);
        }

        [Fact]
        public void WithoutTheStandInTheDownloadTimesOutOrFailsAndRetryWorksOnceItIsUp()
        {
            // A started listener that never accepts or answers lets the connection open but not
            // complete, so the download runs out its timeout. The wait adds one second to that
            // timeout.
            TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            int port = ((IPEndPoint)silent.LocalEndpoint).Port;
            URL.GATEWAY_URL = "http://127.0.0.1:" + port + "/gateway/gateway.zip";
            Application.LoadLevel(LoginScene.Level);
            PlayerLoop.Wait(HttpConnector.Timeout + 1f);
            Assert.Equal("连接服务器失败", Text("UIFatalMessage/Text"));
            Assert.Equal("重试", Text("UIFatalMessage/ButtonText"));

            // Once the listener is stopped, the port refuses connections, so a retry fails again
            // and the fatal message returns.
            silent.Stop();
            Run("click UIFatalMessage/Button");
            Assert.True(PlayerLoop.WaitUntil(() => PlayerLoop.Find("UIFatalMessage") != null, 10f));

            // Starting the web server on that same port lets the next retry reach the account
            // panel.
            StartWeb(null, port);
            Run("click UIFatalMessage/Button");
            Assert.True(PlayerLoop.WaitUntil(() => PlayerLoop.Find("UILogin") != null, 10f));
        }

        [Fact]
        public void AForcedUpdateIsAskedInsteadOfTheAccountPanelAndBlocksEntering()
        {
            // A private web folder holds the normal server list plus a version file that forces an
            // update.
            string folder = Path.Combine(Path.GetTempPath(), "web-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(AppContext.BaseDirectory, "web", "server.txt"), Path.Combine(folder, "server.txt"));
            File.WriteAllText(Path.Combine(folder, "version.json"), "{ \"force_update\": true }");
            StartWeb(folder);
            try
            {
                Application.LoadLevel(LoginScene.Level);
                Assert.True(Shows("\"发现新版本，请更新后再进入游戏\""));
                Assert.Null(PlayerLoop.Find("UILogin"));
                Run("click ui_MessageBox/ButtonOk", "wait 0.5", "click ButtonEnter");
                Assert.True(Shows("\"发现新版本，请更新后再进入游戏\""));
            }
            finally
            {
                // The forced-update state is static; it is reset here together with the folder so
                // that later tests load the scene normally.
                GameInfo.UpType = UpDateType.None;
                Directory.Delete(folder, true);
            }
        }
    }
}
