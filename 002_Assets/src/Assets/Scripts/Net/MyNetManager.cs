/*
 * Two locks split the shared state. _lock guards the client, stream and pending frames used by
 * Send, Connect and the receive thread. The lock on _received guards the incoming queue and the
 * lost flag passed from the receive thread to OnUpdate. Send connects lazily; until the receive
 * thread has connected, frames wait in _pending, which that thread writes out before publishing
 * _stream. Each receive thread checks that its client is still _client, so a connection replaced
 * by Connect neither publishes its stream nor reports a loss.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using ProtoBuf.Meta;

/// <summary>
/// 网络: the TCP connection to the game server at ip:port, made by the first Send.
/// A frame is a 4-byte big-endian length of what follows it, a 2-byte big-endian PacketType id and the protobuf body.
/// A receive thread queues the frames; each frame of the game the main thread asks the controllers for the model of
/// each id, gives it the body (setData) and queues it with MyModelManager. A refused or lost connection is shown to
/// the player with a retry button.
/// </summary>
public partial class MyNetManager : mySingleton<MyNetManager>
{
    public string ip;
    public int port;
    public TypeModel serizlizer = new ProtoModelSerializerCreator();

    public control.GuildController guildController = new control.GuildController();
    public control.ActivityController activitycontroller = new control.ActivityController();
    public control.GoodsController goodsController = new control.GoodsController();
    public control.ArenaController arenaController = new control.ArenaController();
    public control.DungeonController dungeonController = new control.DungeonController();
    public control.GuildWarController guildwarcontroller = new control.GuildWarController();
    public control.HeroController heroController = new control.HeroController();
    public control.MailController mailController = new control.MailController();
    public control.AccountController accountController = new control.AccountController();
    public control.PlayerController playerController = new control.PlayerController();

    readonly object _lock = new object();
    TcpClient _client;
    NetworkStream _stream;
    string _host;
    int _hostPort;
    /// <summary>
    /// Frames sent before the connection is up, in send order; cleared whenever the client is
    /// replaced or lost.
    /// </summary>
    readonly List<byte[]> _pending = new List<byte[]>();

    /// <summary>
    /// Frames from the receive thread as (id, body) pairs, held until OnUpdate on the main thread
    /// takes them.
    /// </summary>
    readonly Queue<KeyValuePair<ushort, byte[]>> _received = new Queue<KeyValuePair<ushort, byte[]>>();
    bool _lost;

    /// <summary>
    /// Id of the last request sent with wait, 0 when none; only one is tracked, so a later waiting
    /// Send replaces an earlier one.
    /// </summary>
    ushort _waitId;

    public void Send(ushort id, bool wait)
    {
        Send(id, null, wait);
    }

    public void Send(ushort id, object tos, bool wait)
    {
        MemoryStream body = new MemoryStream();
        if (tos != null)
            serizlizer.Serialize(body, tos);
        // The length counts the 2 id bytes and the body but not the 4 length bytes: a 10-byte body
        // gives length 12 and a 16-byte frame.
        int length = (int)body.Length + 2;
        byte[] frame = new byte[length + 4];
        // Most significant byte first, so length 12 is written as 00 00 00 0C.
        frame[0] = (byte)(length >> 24);
        frame[1] = (byte)(length >> 16);
        frame[2] = (byte)(length >> 8);
        frame[3] = (byte)length;
        // Id 16005 (0x3E85) goes out as 3E 85.
        frame[4] = (byte)(id >> 8);
        frame[5] = (byte)id;
        body.ToArray().CopyTo(frame, 6);
        myDebug.ProtoLog(id, tos, 1);

        if (wait)
        {
            _waitId = id;
            if (mySingleton<MyUIManager>.Instance.UI_TopTint != null)
                mySingleton<MyUIManager>.Instance.UI_TopTint.Message(mySingleton<MyLanguageManager>.Instance.GetSysText("system_connecting"));
        }

        lock (_lock)
        {
            // A changed ip or port also reconnects, and Connect drops the old connection's pending
            // frames and received packets.
            if (_client == null || _host != ip || _hostPort != port)
                Connect();
            // _stream stays null until the receive thread has connected, so frames sent meanwhile
            // are queued and written later in order.
            if (_stream == null)
            {
                _pending.Add(frame);
                return;
            }
            try
            {
                _stream.Write(frame, 0, frame.Length);
            }
            catch (Exception)
            {
                // the receive thread reports the lost connection
                _client.Close();
            }
        }
    }

    // under _lock
    void Connect()
    {
        if (_client != null)
            _client.Close();
        _client = new TcpClient();
        // With _stream reset, Send queues frames for the new client instead of writing to the old
        // one.
        _stream = null;
        _pending.Clear();
        lock (_received)
        {
            // what came from the last connection, or its loss, is no longer of use
            _received.Clear();
            _lost = false;
        }
        _host = ip;
        _hostPort = port;
        MySystemManager.Instance.UpdateSignal.Connect(OnUpdate);
        // Copies for the thread, which keeps using its own client and address even after a later
        // Connect replaces the fields.
        TcpClient client = _client;
        string host = _host;
        int hostPort = _hostPort;
        Thread thread = new Thread(() => Receive(client, host, hostPort));
        // A background thread does not keep the process alive while blocked in Connect or Read.
        thread.IsBackground = true;
        thread.Start();
    }

    void Receive(TcpClient client, string host, int hostPort)
    {
        try
        {
            // The blocking connect runs on this thread, so the main thread never waits on it.
            client.Connect(host, hostPort);
            NetworkStream stream = client.GetStream();
            lock (_lock)
            {
                // A client replaced meanwhile by Connect leaves without touching the shared
                // fields.
                if (client != _client)
                    return;
                // The pending frames are written before _stream is set, both under _lock, so no
                // Send can put a newer frame ahead of them.
                foreach (byte[] frame in _pending)
                    stream.Write(frame, 0, frame.Length);
                _pending.Clear();
                _stream = stream;
            }
            // Six bytes: the 4-byte length and the 2-byte id.
            byte[] head = new byte[6];
            while (Read(stream, head))
            {
                // The body size is the length field minus the 2 id bytes; a length of 12 gives a
                // 10-byte body.
                byte[] body = new byte[(head[0] << 24 | head[1] << 16 | head[2] << 8 | head[3]) - 2];
                // A stream that ends mid-frame drops that partial frame and goes on to the loss
                // report below.
                if (!Read(stream, body))
                    break;
                lock (_received)
                    _received.Enqueue(new KeyValuePair<ushort, byte[]>((ushort)(head[4] << 8 | head[5]), body));
            }
        }
        catch (Exception e)
        {
            myDebug.Log("net " + host + ":" + hostPort + " " + e.Message);
        }

        lock (_lock)
        {
            // a connection replaced by Connect goes quietly
            if (client != _client)
                return;
            // With _client null, the next Send or the retry button opens a fresh connection.
            _client = null;
            _stream = null;
            _pending.Clear();
            // Set under the _received lock because OnUpdate reads and resets _lost under that
            // lock.
            lock (_received)
                _lost = true;
        }
        client.Close();
    }

    static bool Read(NetworkStream stream, byte[] buffer)
    {
        // Loops because NetworkStream.Read may return fewer bytes than asked; a return of 0 means
        // the peer closed, reported as false.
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

    void OnUpdate(params object[] parameters)
    {
        KeyValuePair<ushort, byte[]>[] packets;
        bool lost;
        lock (_received)
        {
            // Taken under the lock but dispatched after it, so the receive thread is not held up
            // while bodies are parsed.
            packets = _received.ToArray();
            _received.Clear();
            lost = _lost;
            _lost = false;
        }
        foreach (KeyValuePair<ushort, byte[]> packet in packets)
            Dispatch(packet.Key, packet.Value);

        // The loss is handled after dispatch, so replies that arrived before it still reach their
        // models.
        if (lost)
        {
            CloseWait();
            if (mySingleton<MyUIManager>.Instance.UI_FatalMessage != null)
                mySingleton<MyUIManager>.Instance.UI_FatalMessage.Message(
                    mySingleton<MyLanguageManager>.Instance.GetSysText("gateway_failed"),
                    mySingleton<MyLanguageManager>.Instance.GetSysText("gateway_retry"),
                    () => {
                        // Reconnects only if no client exists; if a Send has already reconnected,
                        // the tap does nothing more.
                        lock (_lock)
                        {
                            if (_client == null)
                                Connect();
                        }
                    });
        }
    }

    void Dispatch(ushort id, byte[] body)
    {
        model.Model model = null;
        // Controllers are asked in list order and the first non-null model is taken, so an id
        // claimed by two controllers goes to the earlier one.
        foreach (control.Controller controller in Controllers())
        {
            model = controller.PaketMessageHandler((mypacket.PacketType)id);
            if (model != null)
                break;
        }
        // The wait tint also closes for an id no controller claims, so such a reply does not leave
        // it open.
        if (id == _waitId && (model == null || model.m_bCloseBox))
            CloseWait();
        if (model == null)
        {
            myDebug.Log("no model for packet " + id);
            return;
        }
        // Parsed here on the main thread, then queued; its Update is left to MyModelManager's
        // UpdateModels.
        model.setData(new MemoryStream(body));
        mySingleton<MyModelManager>.Instance.AddModel(model);
    }

    void CloseWait()
    {
        _waitId = 0;
        if (mySingleton<MyUIManager>.Instance.UI_TopTint != null)
            mySingleton<MyUIManager>.Instance.UI_TopTint.Close();
    }

    List<control.Controller> Controllers()
    {
        // Built anew on each Dispatch in a fixed order, with the partial method appending its
        // controllers after playerController.
        List<control.Controller> controllers = new List<control.Controller> {
            guildController, activitycontroller, goodsController, arenaController,
            dungeonController, guildwarcontroller, heroController, mailController, accountController, playerController };
        AddProtocolControllers(controllers);
        return controllers;
    }

    /// <summary>Adds the tower, task, to-do list, rank, robpit and skill controllers (MyNetManager.Controllers.cs).</summary>
    partial void AddProtocolControllers(List<control.Controller> controllers);
}
