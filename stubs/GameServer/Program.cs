// Stand-in for the servers of the game, on 127.0.0.1: the game server (GameServer.cs) and the web side (WebServer.cs).
// Arguments: --game-port N (default 8091), --web-port N (default 8090). Console commands: push <id|toc name> [json], quit.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace Stubs
{
    public static class Program
    {
        [DllImport("libc")]
        static extern int tcgetpgrp(int fd);

        [DllImport("libc")]
        static extern int getpgrp();

        public static int Main(string[] args)
        {
            int gamePort = 8091;
            int webPort = 8090;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--game-port")
                    gamePort = int.Parse(args[i + 1]);
                else if (args[i] == "--web-port")
                    webPort = int.Parse(args[i + 1]);
            }

            GameServer game = new GameServer(Path.Combine(AppContext.BaseDirectory, "templates"), Console.Out);
            game.Start(gamePort);
            Console.WriteLine("game server on 127.0.0.1:" + game.Port);
            WebServer web = new WebServer(Path.Combine(AppContext.BaseDirectory, "web"), game.Port, Console.Out);
            web.Start(webPort);
            Console.WriteLine("web stand-in on http://127.0.0.1:" + web.Port + "/");

            // a job started with & does not read its terminal (reading it would stop the job): it serves until killed
            if (!Console.IsInputRedirected && tcgetpgrp(0) != getpgrp())
                Thread.Sleep(Timeout.Infinite);
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                try
                {
                    if (line.Trim().Length > 0)
                        Console.WriteLine(game.Execute(line));
                }
                catch (Newtonsoft.Json.JsonException e)     // a typo in the json: said, and it serves on
                {
                    Console.WriteLine("error: " + e.Message);
                }
            }
            // with its input at an end it serves until killed
            if (line == null)
                Thread.Sleep(Timeout.Infinite);
            game.Stop();
            web.Stop();
            return 0;
        }
    }
}
