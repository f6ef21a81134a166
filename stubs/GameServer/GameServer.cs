// Stand-in for the Bribetra game server: a WebSocket server on loopback answering the client's commands from data.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using WebSocketSharp;
using WebSocketSharp.Server;

public partial class GameServer
{
    public int port;
    public ServerData data;
    public Random random;
    public readonly List<Session> sessions = new List<Session>();
    readonly Dictionary<string, Action<Session, InBoundMessage>> handlers = new Dictionary<string, Action<Session, InBoundMessage>>();
    readonly object gate = new object();
    WebSocketServer wss;
    int seed;

    public static GameServer start(int port, int seed = 0)
    {
        if (port == 0)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        GameServer server = new GameServer { port = port, seed = seed };
        server.reset();
        server.on("LOGIN", server.login);
        server.on("BALANCE_CHANGED", (s, req) => server.pushBalance(s.player));
        server.registerLobby();
        server.registerProfile();
        server.registerMessenger();
        server.registerSlot();
        server.wss = new WebSocketServer(IPAddress.Loopback, port);
        server.wss.Log.Output = (d, f) => { };
        server.wss.AddWebSocketService<Session>("/", s => s.server = server);
        server.wss.Start();
        return server;
    }

    partial void registerLobby();
    partial void registerProfile();
    partial void registerMessenger();
    partial void registerSlot();

    public void stop()
    {
        wss.Stop();
    }

    public void reset()
    {
        lock (gate)
        {
            data = ServerData.load(Path.Combine(AppContext.BaseDirectory, "data.json"));
            random = new Random(seed);
            resetState();
        }
    }

    partial void resetState();

    public void on(string command, Action<Session, InBoundMessage> handler)
    {
        handlers[command] = handler;
    }

    public static OutBounMessage ok(string command)
    {
        OutBounMessage o = new OutBounMessage(command);
        o.addHead();
        o.writeByte(0);
        return o;
    }

    public Player findPlayer(long id)
    {
        return data.players.Find(p => p.id == id);
    }

    public Player findPlayer(string nickName)
    {
        return data.players.Find(p => string.Equals(p.nickName, nickName, StringComparison.OrdinalIgnoreCase));
    }

    public List<Session> sessionsOf(Player p)
    {
        lock (sessions)
        {
            return sessions.FindAll(s => s.player == p);
        }
    }

    public void pushBalance(Player p)
    {
        foreach (Session s in sessionsOf(p))
        {
            OutBounMessage o = ok("BALANCE_CHANGED");
            o.writeLong(p.chip);
            o.writeLong(p.man);
            s.send(o);
        }
    }

    void login(Session s, InBoundMessage req)
    {
        string nickName = req.readAscii();
        string pass = req.readString();
        Player p = findPlayer(nickName);
        if (p == null || p.pass != pass)
        {
            s.fail("LOGIN", "Tên đăng nhập hoặc mật khẩu không đúng.");
            return;
        }
        s.player = p;
        OutBounMessage o = ok("LOGIN");
        o.writeLong(p.id);
        o.writeAcii(p.nickName);
        o.writeString(p.fullName);
        o.writeAcii(p.avatar);
        o.writeLong(p.chip);
        o.writeLong(p.man);
        o.writeAcii(p.phone);
        o.writeShort(unreadOf(p));
        o.writeString(data.hotline);
        o.writeAcii(p.currPath);
        o.writeAcii(data.refine);
        s.send(o);
    }

    partial void countUnread(Player p, ref int unread);

    int unreadOf(Player p)
    {
        int unread = 0;
        countUnread(p, ref unread);
        return unread;
    }

    internal void handle(Session s, byte[] bytes)
    {
        lock (gate)
        {
            InBoundMessage req = new InBoundMessage(bytes);
            string command = req.readAscii();
            Action<Session, InBoundMessage> handler;
            if (!handlers.TryGetValue(command, out handler))
            {
                s.fail(command, "Không hỗ trợ " + command);
            }
            else if (s.player == null && command != "LOGIN")
            {
                s.fail(command, "Bạn chưa đăng nhập.");
            }
            else
            {
                handler(s, req);
            }
        }
    }

    internal void closed(Session s)
    {
        lock (sessions)
        {
            sessions.Remove(s);
        }
    }

    internal void opened(Session s)
    {
        lock (sessions)
        {
            sessions.Add(s);
        }
    }
}

public class Session : WebSocketBehavior
{
    public GameServer server;
    public Player player;

    public void send(OutBounMessage o)
    {
        if (State == WebSocketState.Open)
        {
            Send(o.getBytes());
        }
    }

    public void fail(string command, string message)
    {
        OutBounMessage o = new OutBounMessage(command);
        o.addHead();
        o.writeByte(1);
        o.writeString(message);
        send(o);
    }

    protected override void OnOpen()
    {
        server.opened(this);
    }

    protected override void OnMessage(MessageEventArgs e)
    {
        server.handle(this, e.RawData);
    }

    protected override void OnClose(CloseEventArgs e)
    {
        server.closed(this);
    }
}
