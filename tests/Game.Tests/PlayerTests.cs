/*
 * Each test gives the local game server its own copy of the reply templates, may rewrite one
 * reply's result code, enters the game, and then reads the screen dumps and the server log. The
 * constructor copies the templates and clears the player's name and level. StartServer can patch a
 * template before serving the copy, and Dispose deletes the copy after the base has been disposed.
 * Request ties one call to the effect its reply must have and to the text the server must have
 * logged, so each request finishes before the next one starts.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Entering a server and the player requests, against the game server stand-in on a free loopback port
    // (its templates, some replaced by a test), with the host's scenes.
    [Collection("Engine")]
    public class PlayerTests : GameServerTest
    {
        /// <summary>
        /// A separate folder for each test instance, named by a fresh GUID, so a template patched
        /// by one test never reaches another test or the built copies under the output directory.
        /// </summary>
        readonly string templates = Path.Combine(Path.GetTempPath(), "templates-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// false goes to the same base parameter that TowerRobpitTests passes as strict: true.
        /// </summary>
        public PlayerTests() : base(false)
        {
            Directory.CreateDirectory(templates);
            foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "templates")))
                File.Copy(file, Path.Combine(templates, Path.GetFileName(file)));
            // Cleared so that the name and level the head shows later can only have come from the
            // server's replies after entering.
            player.playerName = null;
            player.level = 0;
        }

        public override void Dispose()
        {
            base.Dispose();
            Directory.Delete(templates, true);
        }

        // the stand-in with the reply of a template replaced: answers {"result": result}
        void StartServer(string template = null, int result = 1)
        {
            // Replace rewrites every "result": 1 in the copied file. For example,
            // StartServer("m_account_auth", 11) serves that reply with "result": 11. With no
            // template the copy is served unchanged and result is ignored.
            if (template != null)
                File.WriteAllText(Path.Combine(templates, template + ".json"), File.ReadAllText(Path.Combine(templates, template + ".json"))
                    .Replace("\"result\": 1", "\"result\": " + result));
            Serve(templates);
        }

        /// <summary>
        /// The main menu head is dumped again on each access, so a wait polling it sees every
        /// update.
        /// </summary>
        static string Head { get { return PlayerLoop.Screen("UIRoot/UIMainMenu/UIHead"); } }

        /// <summary>
        /// Sends the request and waits up to 10 seconds for the reply's effect, then checks that
        /// the log holds the sent text. A timeout reports the whole server log.
        /// </summary>
        void Request(Action send, Func<bool> applied, string sent)
        {
            send();
            Assert.True(PlayerLoop.WaitUntil(applied, 10f), ServerLog);
            Assert.Contains(sent, ServerLog);
        }

        [Fact]
        public void EnteringAServerAuthenticatesAndShowsThePlayerOnTheMainScene()
        {
            StartServer();
            Enter();

            // The name 勇者 appearing in the head shows that the player info reply has been applied.
            Assert.True(PlayerLoop.WaitUntil(() => Head.Contains("\"勇者\""), 10f), ServerLog);
            // The authentication request as the server received it: account, timestamp, safe code
            // and server id, in that order.
            Assert.Contains("recv 33002 m_account_auth_tos {\"accid\":\"tester\",\"timestamp\":\"123456\",\"safecode\":\"SAFE_CODE_PLACEHOLDER\",\"server_id\":3}", ServerLog);
            Assert.Contains("recv 18001", ServerLog);
            // Level 2 is the scene that a successful entry leads to.
            Assert.Equal(2, Application.loadedLevel);
            Assert.Contains("\"Lv.10\"", Head);
            Assert.Contains("\"VIP2\"", Head);
            Assert.Contains("sprite:1", Head);
            Assert.Contains("progress:0.30", Head);
        }

        [Fact]
        public void ARefusedAccountShowsItsNoticeAndStaysAtTheGateway()
        {
            StartServer("m_account_auth", 11);
            Enter();

            Assert.True(PlayerLoop.WaitUntil(() => PlayerLoop.Screen().Contains("账号验证失败"), 10f), ServerLog);
            // Half a second more, so that a scene load arriving after the notice would still be
            // caught by the next check.
            PlayerLoop.Wait(0.5f);
            Assert.Equal(0, Application.loadedLevel);
            // The refusal stops the chain, so the request after authentication is never sent.
            Assert.DoesNotContain("recv 18001", ServerLog);
        }

        [Fact]
        public void EachPlayerRequestCarriesItsArgumentsAndItsReplyChangesThePlayer()
        {
            StartServer();
            Enter();
            Assert.True(PlayerLoop.WaitUntil(() => Head.Contains("\"勇者\""), 10f), ServerLog);
            // Requests go through the network manager's player controller, while the Midas
            // counters live in their own singleton.
            control.PlayerController requests = mySingleton<MyNetManager>.Instance.playerController;
            MyMidasManager midas = mySingleton<MyMidasManager>.Instance;

            Request(() => requests.ChangeName("新名字"), () => Head.Contains("\"新名字\""), "{\"name\":\"新名字\"}");
            Request(() => requests.ChangeAvatar(7), () => Head.Contains("sprite:7"), "{\"avatar\":7}");
            Request(() => requests.GetEnergyInfo(), () => player.energy == 66, "recv 18006");
            Request(() => requests.BuyEnergy(), () => player.energy == 180, "recv 18007");
            Assert.Equal(50, player.coin);
            Request(() => requests.GetMidasInfo(), () => midas.midas_max_times == 4, "recv 18002");
            Assert.Equal(1, midas.midas_times);
            Request(() => requests.MidasClick(), () => midas.midas_times == 2, "recv 18003");
            // The expected gold is 5000 plus GetMidasCoin at the player's current level, computed
            // by the game's own method rather than given as a fixed number.
            Assert.Equal(5000 + midas.GetMidasCoin(player.level), player.gold);
            // Client value type 3 is set to 9, and the wait ends once that key appears in the
            // player's dictionary.
            Request(() => requests.SetClientValue((ClientValueType)3, 9), () => player.client_values.ContainsKey((ClientValueType)3), "{\"type\":3,\"value\":9}");
            Assert.Equal(9, player.client_values[(ClientValueType)3]);
            Request(() => requests.GetClientValue((ClientValueType)4), () => player.client_values.ContainsKey((ClientValueType)4), "{\"type\":4}");
            Request(() => requests.GetGiftCard("CARD-1"), () => player.gold == 6000, "{\"card\":\"CARD-1\"}");
            Request(() => requests.GetSignInfo(), () => mySingleton<MySignManager>.Instance.SignInfo != null, "recv 18021");
            Request(() => requests.PatchSignClick(3), () => mySingleton<MySignManager>.Instance.SignInfo.sign_days.Count == 3, "{\"day\":3}");
            // Coin was 50 after buying energy; after the sign patch it must be 90.
            Assert.Equal(90, player.coin);
        }

        [Fact]
        public void AFailingResultShowsItsServerNoticeAndChangesNothing()
        {
            // Result 3 in the rename reply makes it a refusal.
            StartServer("m_player_change_name", 3);
            Enter();
            Assert.True(PlayerLoop.WaitUntil(() => Head.Contains("\"勇者\""), 10f), ServerLog);

            mySingleton<MyNetManager>.Instance.playerController.ChangeName("新名字");
            Assert.True(PlayerLoop.WaitUntil(() => PlayerLoop.Screen().Contains("金币不足"), 10f), ServerLog);
            // Neither the player model nor the head took the requested name.
            Assert.Equal("勇者", player.playerName);
            Assert.Contains("\"勇者\"", Head);
        }
    }
}
