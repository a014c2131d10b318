// Stand-in for the web side of the game's servers: HTTP on 127.0.0.1 (HttpListener).
//   GET  /gateway/gateway.zip  the gateway package, a zip of server.txt and version.json from the data folder (web/),
//                              with every server's port set to the game server's and 127.0.0.1:8090 to this stand-in
//   POST /account/register     form user, mail, pass -> {"result":1,"acc":user}, or {"result":0} if the name is taken
//   POST /account/login        form user, pass -> {"result":1,"acc","t","sign"}, or {"result":0} for a wrong password
//   GET  /cdn/...              a blank file for any path
// Accounts are kept in memory while it runs.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stubs
{
    /// <summary>
    /// Start fixes the port (for 0 it binds a throwaway TcpListener to learn a free one, then
    /// releases it) and runs Serve on a background thread, which hands each request to a
    /// thread-pool call of Answer until Stop closes the listener and GetContext throws. Answer
    /// routes by path, logs method, path and status, and aborts the response if anything throws,
    /// such as a missing data file in Gateway, which rereads both files on every request. The
    /// accounts map is locked because pool threads share it.
    /// </summary>
    public class WebServer
    {
        readonly string folder;
        readonly int gamePort;
        readonly TextWriter log;
        readonly Dictionary<string, string> accounts = new Dictionary<string, string>();
        HttpListener listener;

        public WebServer(string dataFolder, int gamePort, TextWriter log)
        {
            folder = dataFolder;
            this.gamePort = gamePort;
            this.log = TextWriter.Synchronized(log);
        }

        public int Port { get; private set; }

        /// <summary>Listens on 127.0.0.1:port (0: a free port).</summary>
        public void Start(int port)
        {
            if (port == 0)
            {
                TcpListener free = new TcpListener(IPAddress.Loopback, 0);
                free.Start();
                port = ((IPEndPoint)free.LocalEndpoint).Port;
                free.Stop();
            }
            Port = port;
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            try
            {
                byte[] body = new byte[0];
                if (path == "/gateway/gateway.zip")
                    body = Gateway();
                else if (path == "/account/register" || path == "/account/login")
                    body = Encoding.UTF8.GetBytes(Account(path == "/account/register", ReadForm(context.Request)));
                else if (!path.StartsWith("/cdn/"))
                    context.Response.StatusCode = 404;
                log.WriteLine(context.Request.HttpMethod + " " + path + " " + context.Response.StatusCode);
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            catch (Exception e)
            {
                log.WriteLine(context.Request.HttpMethod + " " + path + " failed: " + e.Message);
                context.Response.Abort();
            }
        }

        static NameValueCollection ReadForm(HttpListenerRequest request)
        {
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                return HttpUtility.ParseQueryString(reader.ReadToEnd());
        }

        string Account(bool register, NameValueCollection form)
        {
            string user = form["user"] ?? "";
            string pass = form["pass"] ?? "";
            string saved;
            lock (accounts)
            {
                if (register)
                {
                    if (user.Length == 0 || accounts.ContainsKey(user))
                        return "{\"result\":0}";
                    accounts[user] = pass;
                    return JsonConvert.SerializeObject(new { result = 1, acc = user });
                }
                if (!accounts.TryGetValue(user, out saved) || saved != pass)
                    return "{\"result\":0}";
            }
            return JsonConvert.SerializeObject(new { result = 1, acc = user, t = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString(), sign = Guid.NewGuid().ToString("N") });
        }

        byte[] Gateway()
        {
            JObject server = JObject.Parse(File.ReadAllText(Path.Combine(folder, "server.txt")));
            foreach (JToken config in server["list"])
                config["port"] = gamePort;
            MemoryStream stream = new MemoryStream();
            using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
            {
                AddEntry(zip, "server.txt", server.ToString().Replace("127.0.0.1:8090", "127.0.0.1:" + Port));
                AddEntry(zip, "version.json", File.ReadAllText(Path.Combine(folder, "version.json")));
            }
            return stream.ToArray();
        }

        static void AddEntry(ZipArchive zip, string name, string text)
        {
            using (StreamWriter writer = new StreamWriter(zip.CreateEntry(name).Open(), new UTF8Encoding(false)))
                writer.Write(text);
        }
    }
}
