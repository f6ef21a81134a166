// Stand-in for the game server's slot machine and its chat: bets, prize table, spins, jackpots, history, glory board, chat channels.
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

public partial class Player
{
    public List<SlotFree> slotFree = new List<SlotFree>();
}

public class SlotFree
{
    public int bet, count;
    public string lines = "";
}

public class SlotSpin
{
    public long player;
    public int id, bet, stake, win;
    public string time;
}

public class ChatMessage
{
    public long channel, sender;
    public string name, text;
}

public class SlotData
{
    public int[] bets = new int[0];
    public List<int[]> prizes = new List<int[]>();
    public Dictionary<int, int> pots = new Dictionary<int, int>();
    public int jackpotFace, potSeed, potRate, bigWin;
    public List<string> glory = new List<string>();
    public List<SlotSpin> history = new List<SlotSpin>();
    public List<ChatMessage> chats = new List<ChatMessage>();
    [JsonIgnore]
    public List<Session> potListeners = new List<Session>();
}

public partial class ServerData
{
    public SlotData slot = new SlotData();
}

public partial class GameServer
{
    public static readonly int[][] slotLines =
    {
        new[] { 1, 1, 1, 1, 1 }, new[] { 2, 2, 2, 2, 2 }, new[] { 0, 0, 0, 0, 0 }, new[] { 1, 1, 2, 1, 1 }, new[] { 1, 1, 0, 1, 1 },
        new[] { 2, 2, 1, 2, 2 }, new[] { 0, 0, 1, 0, 0 }, new[] { 2, 0, 2, 0, 2 }, new[] { 0, 2, 0, 2, 0 }, new[] { 1, 2, 0, 2, 1 },
        new[] { 0, 1, 2, 1, 0 }, new[] { 2, 1, 0, 1, 2 }, new[] { 1, 0, 1, 2, 1 }, new[] { 1, 2, 1, 0, 1 }, new[] { 0, 1, 1, 1, 0 },
        new[] { 2, 1, 1, 1, 2 }, new[] { 1, 0, 0, 0, 1 }, new[] { 1, 2, 2, 2, 1 }, new[] { 0, 0, 1, 2, 2 }, new[] { 2, 2, 1, 0, 0 }
    };

    public static List<int[]> slotWins(int[] faces, int[] lines)
    {
        List<int[]> wins = new List<int[]>();
        foreach (int line in lines)
        {
            int first = faces[2 - slotLines[line][0]], count = 1;
            while (count < 5 && faces[3 * count + 2 - slotLines[line][count]] == first)
            {
                count++;
            }
            if (count >= 3)
            {
                wins.Add(new[] { line, first, count });
            }
        }
        return wins;
    }

    int[] slotPrize(int face, int count)
    {
        return data.slot.prizes.Find(p => p[0] == face && p[1] == count);
    }

    void slotPushPots()
    {
        foreach (Session s in data.slot.potListeners)
        {
            s.send(slotPots());
        }
    }

    OutBounMessage slotPots()
    {
        OutBounMessage o = ok("SLOT_MACHINE.POT_CHANGED");
        o.writeByte(1);
        o.writeInt(data.slot.pots.Count);
        foreach (KeyValuePair<int, int> pot in data.slot.pots)
        {
            o.writeInt(pot.Key);
            o.writeInt(pot.Value);
        }
        return o;
    }

    SlotFree slotFreeOf(Player p, int bet)
    {
        SlotFree free = p.slotFree.Find(f => f.bet == bet);
        if (free == null)
        {
            free = new SlotFree { bet = bet };
            p.slotFree.Add(free);
        }
        return free;
    }

    partial void registerSlot()
    {
        on("SLOT_MACHINE.GET_INFO", (s, req) =>
        {
            OutBounMessage o = ok("SLOT_MACHINE.GET_INFO");
            o.writeByte(data.slot.bets.Length);
            foreach (int bet in data.slot.bets)
            {
                o.writeInt(bet);
            }
            o.writeByte(data.slot.prizes.Count);
            foreach (int[] p in data.slot.prizes)
            {
                o.writeByte(p[0]);
                o.writeByte(p[1]);
                string value = p[0] == data.slot.jackpotFace && p[1] == 5 ? "Nổ hũ" : "x" + p[2];
                o.writeString(p[3] > 0 ? value + " + " + p[3] + " lượt miễn phí" : value);
            }
            s.send(o);
        });
        on("SLOT_MACHINE.GET_INFO_DETAIL", (s, req) =>
        {
            int bet = req.readInt();
            SlotFree free = slotFreeOf(s.player, bet);
            OutBounMessage o = ok("SLOT_MACHINE.GET_INFO_DETAIL");
            o.writeInt(free.count);
            o.writeInt(data.slot.pots[bet]);
            o.writeString(free.lines);
            o.writeInt(free.count > 0 ? bet : 0);
            s.send(o);
        });
        on("SLOT_MACHINE.POT_CHANGED", (s, req) =>
        {
            if (!data.slot.potListeners.Contains(s))
            {
                data.slot.potListeners.Add(s);
            }
            s.send(slotPots());
        });
        on("SLOT_MACHINE.START", (s, req) =>
        {
            Player p = s.player;
            int bet = req.readInt();
            int[] lines = new int[req.readByte()];
            for (int i = 0; i < lines.Length; i++)
            {
                lines[i] = req.readByte();
            }
            bool real = req.readByte() == 0;
            if (!data.slot.pots.ContainsKey(bet) || lines.Length == 0)
            {
                s.fail("SLOT_MACHINE.START", "Mức cược không hợp lệ.");
                return;
            }
            SlotFree free = slotFreeOf(p, bet);
            int stake = real && free.count == 0 ? bet * lines.Length : 0;
            if (p.chip < stake)
            {
                s.fail("SLOT_MACHINE.START", "Bạn không đủ " + App.formatMoney(stake + "") + " Chip để chơi!");
                return;
            }
            int[] faces = new int[15];
            for (int i = 0; i < 15; i++)
            {
                faces[i] = random.Next(1, 8);
            }
            List<int[]> wins = slotWins(faces, lines);
            int win = 0, freeWon = 0, jackpot = 0;
            foreach (int[] w in wins)
            {
                int[] prize = slotPrize(w[1], w[2]);
                if (w[1] == data.slot.jackpotFace && w[2] == 5)
                {
                    jackpot = 1;
                    win += data.slot.pots[bet];
                }
                else
                {
                    win += bet * prize[2];
                }
                freeWon += prize[3];
            }
            int bigWin = win >= bet * data.slot.bigWin ? 1 : 0;
            if (real)
            {
                if (stake == 0)
                {
                    free.count--;
                }
                p.chip += win - stake;
                data.slot.pots[bet] = jackpot == 1 ? bet * data.slot.potSeed : data.slot.pots[bet] + stake * data.slot.potRate / 100;
                if (freeWon > 0)
                {
                    free.count += freeWon;
                    free.lines = string.Join("-", lines);
                }
                if (jackpot == 1 || bigWin == 1)
                {
                    data.slot.glory.Insert(0, p.nickName + (jackpot == 1 ? " nổ hũ " : " thắng lớn ") + App.formatMoney(win + "") + " Chip mức " + App.formatMoney(bet + ""));
                }
                data.slot.history.Insert(0, new SlotSpin { player = p.id, id = data.slot.history.Count + 1, bet = bet, stake = stake, win = win, time = DateTime.Now.ToString("dd/MM HH:mm:ss") });
            }
            OutBounMessage o = ok("SLOT_MACHINE.START");
            o.writeByte(15);
            foreach (int face in faces)
            {
                o.writeByte(face);
            }
            o.writeByte(wins.Count);
            foreach (int[] w in wins)
            {
                o.writeByte(w[0]);
                o.writeByte(w[1]);
                o.writeByte(w[2]);
            }
            o.writeInt(win);
            o.writeByte(freeWon);
            o.writeByte(bigWin);
            o.writeByte(jackpot);
            o.writeInt(free.count);
            s.send(o);
            if (real)
            {
                pushBalance(p);
                if (stake > 0 || jackpot == 1)
                {
                    slotPushPots();
                }
            }
        });
        on("SLOT_MACHINE.GET_HISTORY", (s, req) =>
        {
            List<SlotSpin> mine = data.slot.history.FindAll(h => h.player == s.player.id);
            OutBounMessage o = ok("SLOT_MACHINE.GET_HISTORY");
            o.writeByte(Math.Min(mine.Count, 20));
            for (int i = 0; i < mine.Count && i < 20; i++)
            {
                o.writeInt(mine[i].id);
                o.writeString(mine[i].time);
                o.writeString(App.formatMoney(mine[i].bet + ""));
                o.writeString(App.formatMoney(mine[i].stake + ""));
                o.writeString(App.formatMoney(mine[i].win + ""));
            }
            s.send(o);
        });
        on("SLOT_MACHINE.GLORY_BOARD", (s, req) =>
        {
            OutBounMessage o = ok("SLOT_MACHINE.GLORY_BOARD");
            o.writeByte(Math.Min(data.slot.glory.Count, 20));
            for (int i = 0; i < data.slot.glory.Count && i < 20; i++)
            {
                o.writeString(data.slot.glory[i]);
            }
            s.send(o);
        });
        on("CHAT.LOAD", (s, req) =>
        {
            req.readByte();
            req.readByte();
            int limit = req.readByte();
            long channel = req.readLong();
            List<ChatMessage> list = data.slot.chats.FindAll(c => c.channel == channel);
            int n = Math.Min(limit, list.Count);
            OutBounMessage o = ok("CHAT.LOAD");
            o.writeByte(n);
            for (int i = 0; i < n; i++)
            {
                o.writeLong(list[i].sender);
                o.writeAcii(list[i].name);
                o.writeString(list[i].text);
            }
            s.send(o);
        });
        on("CHAT.SEND", (s, req) =>
        {
            string text = req.readString();
            req.readByte();
            data.slot.chats.Insert(0, new ChatMessage { channel = req.readLong(), sender = s.player.id, name = s.player.nickName, text = text });
            s.send(ok("CHAT.SEND"));
        });
    }
}
