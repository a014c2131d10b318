// Stand-in for the game server: TCP on 127.0.0.1, frames as the client's MyNetManager writes them (4-byte big-endian
// length of what follows, 2-byte big-endian id, protobuf body). Each request is answered with the reply of the same id:
// a new toc, the fields it shares by name with the request copied over, then the fields of the id's template laid on
// top. Templates are templates/*.json: {"id": 30002, "tos": "m_..._tos", "toc": "m_..._toc", "fields": {...}}, and may add
// "by": "<tos field>", "cases": {"<its value>": {...}} to lay the fields of the request's case on top.
// Messages are read and written with protobuf-net's runtime model on the game's proto classes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ProtoBuf.Meta;

namespace Stubs
{
    public class GameServer
    {
        class Template
        {
            public int id;
            public string tos;
            public string toc;
            public JObject fields;
            public string by;       // a tos field: the case of its value is laid on top of the fields
            public JObject cases;
        }

        static readonly JsonSerializerSettings Replace = new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace };

        readonly RuntimeTypeModel model = RuntimeTypeModel.Create();
        readonly List<Template> templates = new List<Template>();
        readonly TextWriter log;
        readonly List<NetworkStream> clients = new List<NetworkStream>();
        TcpListener listener;

        public GameServer(string templateFolder, TextWriter log)
        {
            this.log = TextWriter.Synchronized(log);
            foreach (string file in Directory.GetFiles(templateFolder, "*.json"))
                templates.Add(JsonConvert.DeserializeObject<Template>(File.ReadAllText(file)));
        }

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        /// <summary>Listens on 127.0.0.1:port (0: a free port).</summary>
        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
            lock (clients)
            {
                foreach (NetworkStream client in clients)
                    client.Close();
                clients.Clear();
            }
        }

        /// <summary>A console command: "push &lt;id|toc name&gt; [json]" sends that toc to every client.</summary>
        public string Execute(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length < 2 || words[0] != "push")
                return "commands: push <id|toc name> [json], quit";
            Template template = templates.Find(t => t.id.ToString() == words[1] || t.toc == words[1]);
            if (template == null)
                return "no template for " + words[1];
            object toc = Reply(template, null, words.Length > 2 ? words[2] : null);
            lock (clients)
            {
                foreach (NetworkStream client in clients.ToArray())
                    Write(client, template.id, toc);
            }
            return "pushed " + template.id + " " + template.toc + " " + JsonConvert.SerializeObject(toc);
        }

        void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(Serve) { IsBackground = true }.Start(client);
                }
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
                // stopped
            }
        }

        void Serve(object state)
        {
            NetworkStream stream = ((TcpClient)state).GetStream();
            lock (clients)
                clients.Add(stream);
            try
            {
                byte[] head = new byte[6];
                while (Read(stream, head))
                {
                    byte[] body = new byte[(head[0] << 24 | head[1] << 16 | head[2] << 8 | head[3]) - 2];
                    if (!Read(stream, body))
                        break;
                    Answer(stream, head[4] << 8 | head[5], body);
                }
            }
            catch (Exception e)
            {
                log.WriteLine("client: " + e.Message);
            }
            lock (clients)
                clients.Remove(stream);
            stream.Close();
        }

        void Answer(NetworkStream stream, int id, byte[] body)
        {
            Template template = templates.Find(t => t.id == id && t.tos != null);
            if (template == null)
            {
                log.WriteLine("recv " + id + " (no template, no reply)");
                return;
            }
            object tos = model.Deserialize(new MemoryStream(body), null, ProtoType(template.tos));
            log.WriteLine("recv " + id + " " + template.tos + " " + JsonConvert.SerializeObject(tos));
            object toc = Reply(template, tos, null);
            lock (clients)
                Write(stream, id, toc);
            log.WriteLine("send " + id + " " + template.toc + " " + JsonConvert.SerializeObject(toc));
        }

        object Reply(Template template, object tos, string json)
        {
            object toc = Activator.CreateInstance(ProtoType(template.toc));
            if (tos != null)
            {
                foreach (ValueMember to in model[toc.GetType()].GetFields())
                {
                    foreach (ValueMember from in model[tos.GetType()].GetFields())
                    {
                        if (from.Name == to.Name && to.MemberType.IsAssignableFrom(from.MemberType))
                            ((FieldInfo)to.Member).SetValue(toc, ((FieldInfo)from.Member).GetValue(tos));
                    }
                }
            }
            if (template.fields != null)
                JsonConvert.PopulateObject(template.fields.ToString(), toc, Replace);
            JToken match = tos == null || template.by == null ? null : template.cases[Convert.ToString(tos.GetType().GetField(template.by).GetValue(tos))];
            if (match != null)
                JsonConvert.PopulateObject(match.ToString(), toc, Replace);
            if (json != null)
                JsonConvert.PopulateObject(json, toc, Replace);
            return toc;
        }

        void Write(NetworkStream stream, int id, object toc)
        {
            MemoryStream body = new MemoryStream();
            model.Serialize(body, toc);
            int length = (int)body.Length + 2;
            byte[] frame = new byte[length + 4];
            frame[0] = (byte)(length >> 24);
            frame[1] = (byte)(length >> 16);
            frame[2] = (byte)(length >> 8);
            frame[3] = (byte)length;
            frame[4] = (byte)(id >> 8);
            frame[5] = (byte)id;
            body.ToArray().CopyTo(frame, 6);
            try
            {
                stream.Write(frame, 0, frame.Length);
            }
            catch (Exception e)
            {
                log.WriteLine("client: " + e.Message);
            }
        }

        static Type ProtoType(string name)
        {
            return typeof(proto.p_player).Assembly.GetType("proto." + name, true);
        }

        static bool Read(NetworkStream stream, byte[] buffer)
        {
            int offset = 0;
            while (offset < buffer.Length)
            {
                int count = stream.Read(buffer, offset, buffer.Length - offset);
                if (count <= 0)
                    return false;
                offset += count;
            }
            return true;
        }
    }
}
