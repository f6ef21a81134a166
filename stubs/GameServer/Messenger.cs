// Stand-in for the game server's messenger commands: message lists by type, send, delete, the unread count.
using System;
using System.Collections.Generic;

public class Message
{
    public long id, from, to, time;
    public string sender, content;
    public bool read, delFrom, delTo;
}

public partial class ServerData
{
    public List<Message> messages = new List<Message>();
}

public partial class GameServer
{
    const int messagePage = 4;

    List<Message> messagesOf(Player p, int type)
    {
        List<Message> list = data.messages.FindAll(m => type == 1 ? m.from == p.id && !m.delFrom : m.to == p.id && !m.delTo && (m.from == 0) == (type == 4));
        list.Sort((a, b) => b.time.CompareTo(a.time));
        return list;
    }

    partial void countUnread(Player p, ref int unread)
    {
        unread += data.messages.FindAll(m => m.to == p.id && !m.read && !m.delTo).Count;
    }

    partial void registerMessenger()
    {
        on("MESSAGE.LIST", (s, req) =>
        {
            int type = req.readByte();
            int start = Math.Max(1, (int)req.readShort());
            List<Message> list = messagesOf(s.player, type);
            int n = Math.Max(0, Math.Min(messagePage, list.Count - start + 1));
            OutBounMessage o = ok("MESSAGE.LIST");
            o.writeShort(n);
            for (int i = start - 1; i < start - 1 + n; i++)
            {
                Message m = list[i];
                o.writeLong(m.id);
                o.writeString(type == 4 ? m.sender : findPlayer(type == 1 ? m.to : m.from).nickName);
                o.writeLong(m.time);
                o.writeString(m.content);
                if (type != 1)
                {
                    m.read = true;
                }
            }
            o.writeShort(start - 1 + n < list.Count ? start + n : 0);
            s.send(o);
        });
        on("MESSAGE.SEND", (s, req) =>
        {
            Player to = findPlayer(req.readString());
            string content = req.readString();
            if (to == null)
            {
                s.fail("MESSAGE.SEND", "Người nhận không tồn tại.");
                return;
            }
            long id = 1;
            foreach (Message m in data.messages)
            {
                id = Math.Max(id, m.id + 1);
            }
            data.messages.Add(new Message { id = id, from = s.player.id, to = to.id, time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), content = content });
            OutBounMessage o = ok("MESSAGE.SEND");
            o.writeString("Đã gửi thư cho " + to.nickName);
            s.send(o);
        });
        on("MESSAGE.DELETE", (s, req) =>
        {
            int type = req.readByte();
            int n = req.readShort();
            for (int i = 0; i < n; i++)
            {
                long id = req.readLong();
                Message m = data.messages.Find(x => x.id == id);
                if (m != null && type == 1 && m.from == s.player.id)
                {
                    m.delFrom = true;
                }
                else if (m != null && type != 1 && m.to == s.player.id)
                {
                    m.delTo = true;
                }
            }
            s.send(ok("MESSAGE.DELETE"));
        });
    }
}
