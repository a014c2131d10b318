using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The setup of the tests against the game server stand-in on a free loopback port: the engine with the host's scenes
    // (the levels loaded are kept), the managers and a UI root. Strict: the client's log (stderr) holds no exception at the end.
    public abstract class GameServerTest : IDisposable
    {
        /// <summary>
        /// Every level the engine builds, in order.
        /// </summary>
        protected readonly List<int> levels = new List<int>();
        readonly StringWriter log = new StringWriter();
        protected readonly TextWriter serverLog;
        protected readonly StringWriter errors = new StringWriter();
        readonly TextWriter stderr = Console.Error;
        readonly bool strict, realTime;     // realTime: the pauses after a step run in real time, for the replies it asks
        protected Stubs.GameServer server;
        protected Stubs.WebServer web;
        protected readonly PlayerInfo player = mySingleton<PlayerInfo>.Instance;
        protected readonly MyNetManager net = mySingleton<MyNetManager>.Instance;

        protected GameServerTest(bool serve = true, bool strict = false, bool realTime = false)
        {
            this.strict = strict;
            this.realTime = realTime;
            PlayerLoop.Reset();
            // Stderr is captured through a synchronized writer, so writes from several threads
            // don't interleave.
            if (strict)
                Console.SetError(TextWriter.Synchronized(errors));
            // Each level load is recorded and then built as the host builds it.
            Application.SceneBuilder = level => { levels.Add(level); Program.BuildScene(level); };
            MySystemManager.Instance.InitManagers();
            MyUIManager.Instance.CreateUIRoot();
            // One frame lets the managers and the UI root start before a test runs.
            PlayerLoop.Frame();
            // ServerLog locks this same wrapper, so a read doesn't overlap a write through it.
            serverLog = TextWriter.Synchronized(log);
            if (serve)
                Serve(Path.Combine(AppContext.BaseDirectory, "templates"));
        }

        public virtual void Dispose()
        {
            server?.Stop();
            web?.Stop();
            PlayerLoop.Reset();
            if (!strict)
                return;
            // Stderr is restored before the check, so a failing assert still leaves the console as
            // it was.
            Console.SetError(stderr);
            Assert.False(errors.ToString().Contains("[Exception]"), errors.ToString());
        }

        protected void Serve(string templates)
        {
            server = new Stubs.GameServer(templates, serverLog);
            // Port 0 takes a free port, which is read back through Port.
            server.Start(0);
        }

        // the web stand-in (gateway, accounts, downloads) for the stand-in's game port
        protected void StartWeb(string folder = null, int port = 0)
        {
            // The web side gets the game port so the gateway points clients at it.
            web = new Stubs.WebServer(folder ?? Path.Combine(AppContext.BaseDirectory, "web"), server.Port, serverLog);
            web.Start(port);
            URL.GATEWAY_URL = "http://127.0.0.1:" + web.Port + "/gateway/gateway.zip";
            URL.ACCOUNT_URL = "http://127.0.0.1:" + web.Port + "/account/";
            URL.CDN_URL = "http://127.0.0.1:" + web.Port + "/cdn/";
        }

        // the requests go to the stand-in
        protected void Connect()
        {
            net.ip = "127.0.0.1";
            net.port = server.Port;
        }

        // the host's entering of the game; with ready: until the main scene and ready
        protected void Enter(Func<bool> ready = null)
        {
            // The account and server are set before the connect model runs.
            mySingleton<UserInfo>.Instance.accid = "tester";
            mySingleton<UserInfo>.Instance.server_id = 3;
            mySingleton<MyModelManager>.Instance.AddModel(new model.ConnectServerModel("127.0.0.1", server.Port));
            if (ready != null)
                Until(() => Application.loadedLevel == 2 && ready());
        }

        protected string ServerLog
        {
            get
            {
                lock (serverLog)
                    return log.ToString();
            }
        }

        protected int Count(string text)
        {
            // Occurrences, without overlap: splitting "a x b x" on "x" gives 3 parts, so the count
            // is 2.
            return ServerLog.Split(text).Length - 1;
        }

        void Pause(float seconds)
        {
            // Real time lets the replies arrive; otherwise only the loop's clock advances.
            if (realTime)
                PlayerLoop.WaitUntil(() => false, seconds);
            else
                PlayerLoop.Wait(seconds);
        }

        protected void Until(Func<bool> done)
        {
            // After 10 seconds the test fails with the server log and the screen.
            Assert.True(PlayerLoop.WaitUntil(done, 10f), ServerLog + PlayerLoop.Screen());
            // The pause lets replies and animations that follow the condition settle.
            Pause(realTime ? 0.3f : 0.5f);
        }

        protected void Do(params string[] commands)
        {
            foreach (string command in commands)
                Assert.Equal("", PlayerLoop.Execute(command));
            Pause(0.5f);
        }

        protected bool Received(string line, int times = 1)
        {
            // Waits at most 10 seconds and returns the result without asserting.
            return PlayerLoop.WaitUntil(() => Count(line) >= times, 10f);
        }

        // the server answered and the busy banner of the request is gone
        protected void UntilServer(string line, int times = 1)
        {
            Assert.True(Received(line, times), ServerLog);
            // The busy banner hides once the reply is handled, so this waits for it after the
            // request arrives.
            Until(() => !MyUIManager.Instance.UI_TopTint.gameObject.activeSelf);
        }

        // a message the server pushes; then until done (or half a second)
        protected void Push(string toc, string json, Func<bool> done = null)
        {
            // The push must be accepted, which is answered with "pushed".
            Assert.StartsWith("pushed", server.Execute("push " + toc + " " + json));
            if (done != null)
                Until(done);
            else
                PlayerLoop.WaitUntil(() => false, 0.5f);
        }

        protected static string Screen(string path = null)
        {
            // A missing path gives an empty text, so Shows can be polled before the UI exists.
            return PlayerLoop.Find(path ?? "UIRoot") == null ? "" : PlayerLoop.Screen(path);
        }

        protected static bool Shows(string path, string text)
        {
            return Screen(path).Contains(text);
        }

        protected static T Open<T>(UIConfig config) where T : UIBase
        {
            T ui = MyUIManager.Instance.UI_Control.ShowUI(config) as T;
            // The wait lets the UI finish showing before it is used.
            PlayerLoop.Wait(0.5f);
            return ui;
        }

        protected static UIBase Open(UIConfig config)
        {
            return Open<UIBase>(config);
        }

        // the text tint's message while it shows
        protected static string Tint
        {
            get
            {
                UITextTint tint = MyUIManager.Instance.UI_TextTint;
                // An empty text while the tint is hidden.
                return tint.gameObject.activeSelf ? tint.Text.text : "";
            }
        }
    }
}
