// Stand-in for the game server's lobby services: friends, charts, cash-out, lucky wheel, sharing and table resume.
using System;
using System.Collections.Generic;

public partial class ServerData
{
    public LobbyData lobby;
}

public class LobbyData
{
    public string reviewVersion, phoneLink, shareLink, shareTitle, sharePhoto, shareDes, cashOutNote, policyTitle;
    public int baidep;
    public long shareReward;
    public List<string> headlines;
    public List<Table> tables;
    public List<string[]> telcos, policy;
    public List<int[]> cards, spinPackages;
    public List<int> prizes;
}

public class Table
{
    public string path, name;
    public int maxBet, betId;
}

public class CashOut
{
    public string detail, status, money, invoice = "";
}

public partial class Player
{
    public int spins, xocDiaRate;
    public long xocDiaScore, eggyScore;
    public bool fbShared;
    public List<CashOut> cashOuts = new List<CashOut>();
}

public partial class GameServer
{
    partial void registerLobby()
    {
        Func<LobbyData> lobby = () => data.lobby;
        on("UTIL.STORE_REVIEW_BYPASS_EX", (s, req) =>
        {
            req.readAscii();
            string version = req.readAscii();
            OutBounMessage o = ok("UTIL.STORE_REVIEW_BYPASS_EX");
            o.writeByte(version == lobby().reviewVersion ? 1 : 0);
            s.send(o);
        });
        on("BAIDEP.SHOW", (s, req) =>
        {
            OutBounMessage o = ok("BAIDEP.SHOW");
            o.writeInt(lobby().baidep);
            s.send(o);
        });
        on("UTIL.GET_HEADLINES", (s, req) =>
        {
            OutBounMessage o = ok("UTIL.GET_HEADLINES");
            o.writeByte(lobby().headlines.Count);
            lobby().headlines.ForEach(o.writeString);
            s.send(o);
        });
        on("GET_TABLE_DATA", (s, req) =>
        {
            Table t = lobby().tables.Find(x => x.path == req.readAscii());
            if (t == null)
            {
                s.fail("GET_TABLE_DATA", "Bàn chơi không tồn tại.");
                return;
            }
            List<Player> seated = data.players.FindAll(p => p.currPath == t.path);
            OutBounMessage o = ok("GET_TABLE_DATA");
            o.writeAcii(t.name);
            o.writeByte(seated.Count);
            for (int i = 0; i < seated.Count; i++)
            {
                Player p = seated[i];
                o.writeLong(p.id);
                o.writeAcii(p.nickName);
                o.writeAcii(p.avatar);
                o.writeShort((int)p.id);
                o.writeLong(p.chip);
                o.writeLong(p.chip);
                o.writeLong(p.man);
                o.writeByte(i);
            }
            o.writeByte(1);
            o.writeAcii("maxBet");
            o.writeString(t.maxBet.ToString());
            o.writeByte(1);
            o.writeByte(t.betId);
            s.send(o);
        });
        on("ENTER_PLACE", (s, req) =>
        {
            string path = req.readAscii();
            if (!lobby().tables.Exists(x => x.path == path))
            {
                s.fail("ENTER_PLACE", "Bàn chơi không tồn tại.");
                return;
            }
            s.player.currPath = path;
            s.send(ok("ENTER_PLACE"));
        });
        on("FRIEND.LIST", (s, req) =>
        {
            int box = req.readByte();
            string key = req.readString().ToLower();
            int start = req.readShort();
            Player me = s.player;
            List<Player> all = box == 1 ? me.friends.ConvertAll(findPlayer) : box == 2 ? me.invites.ConvertAll(findPlayer)
                : data.players.FindAll(p => p != me && p.nickName.ToLower().Contains(key));
            // the client shows nine a page and reads a tenth only to drop it; start -1 is the last page
            int number = start < 1 ? Math.Max(0, all.Count - 1) / 9 + 1 : (start - 1) / 10 + 1;
            int first = Math.Min(9 * (number - 1), all.Count);
            List<Player> page = all.GetRange(first, Math.Min(10, all.Count - first));
            OutBounMessage o = ok("FRIEND.LIST");
            o.writeByte(page.Count);
            foreach (Player p in page)
            {
                o.writeLong(p.id);
                o.writeAcii(p.nickName);
                o.writeByte(sessionsOf(p).Count > 0 ? 1 : 0);
                o.writeShort((int)p.id);
                o.writeAcii(p.avatar);
                o.writeLong(p.chip);
                o.writeLong(p.man);
                o.writeByte(p.phone != "" ? 1 : 0);
            }
            o.writeShort(number > 1 ? 10 * (number - 2) + 1 : 0);
            o.writeShort(all.Count > 9 * number ? 10 * number + 1 : 0);
            s.send(o);
        });
        on("FRIEND.CREATE", (s, req) =>
        {
            Player me = s.player, t = findPlayer(req.readLong());
            if (me.invites.Remove(t.id))
            {
                me.friends.Add(t.id);
                t.friends.Add(me.id);
            }
            else if (!t.invites.Contains(me.id) && !me.friends.Contains(t.id))
            {
                t.invites.Add(me.id);
            }
            s.send(ok("FRIEND.CREATE"));
        });
        on("FRIEND.DELETE", (s, req) =>
        {
            Player me = s.player;
            long id = req.readLong();
            me.invites.Remove(id);
            me.friends.Remove(id);
            findPlayer(id).friends.Remove(me.id);
            s.send(ok("FRIEND.DELETE"));
        });
        on("TOP_RICH_PLAYER", (s, req) =>
        {
            List<Player> top = new List<Player>(data.players);
            top.Sort((a, b) => b.chip.CompareTo(a.chip));
            OutBounMessage o = ok("TOP_RICH_PLAYER");
            o.writeByte(top.Count);
            foreach (Player p in top)
            {
                o.writeLong(p.id);
                o.writeAcii(p.nickName);
                o.writeByte(sessionsOf(p).Count > 0 ? 1 : 0);
                o.writeLong(p.chip);
                o.writeLong(p.man);
                o.writeByte(int.TryParse(p.avatar, out int a) ? a : 0);
                o.writeByte(p.sex);
                o.writeAcii(p.avatar);
            }
            s.send(o);
        });
        Action<string, Func<Player, long>, Func<Player, int>> topGame = (cmd, score, rate) => on(cmd, (s, req) =>
        {
            List<Player> top = data.players.FindAll(p => score(p) > 0);
            top.Sort((a, b) => score(b).CompareTo(score(a)));
            OutBounMessage o = ok(cmd);
            o.writeByte(top.Count);
            foreach (Player p in top)
            {
                o.writeLong(p.id);
                o.writeString(p.nickName);
                o.writeString(p.avatar);
                o.writeInt(rate(p));
                o.writeLong(score(p));
            }
            s.send(o);
        });
        topGame("UTIL.TOP_XOC_DIA_PLAYER", p => p.xocDiaScore, p => p.xocDiaRate);
        topGame("UTIL.TOP_EGGY_PLAYER", p => p.eggyScore, p => 0);
        on("PHONE.ACTIVE", (s, req) =>
        {
            OutBounMessage o = ok("PHONE.ACTIVE");
            o.writeString(lobby().phoneLink + s.player.id);
            s.send(o);
        });
        on("SOCIAL.VALIDATE_FB_SHARING", (s, req) =>
        {
            OutBounMessage o = ok("SOCIAL.VALIDATE_FB_SHARING");
            o.writeString(lobby().shareLink + "?ref=" + req.readAscii() + "&uid=" + s.player.id);
            o.writeString(lobby().shareTitle);
            o.writeString(lobby().sharePhoto);
            o.writeString(lobby().shareDes);
            s.send(o);
        });
        on("SOCIAL.COMPLETE_FB_SHARING", (s, req) =>
        {
            Player p = s.player;
            OutBounMessage o = ok("SOCIAL.COMPLETE_FB_SHARING");
            o.writeString(p.fbShared ? "Bạn đã nhận thưởng chia sẻ rồi." : "Chia sẻ thành công, bạn được cộng " + App.formatMoney(lobby().shareReward + "") + " CHIP.");
            s.send(o);
            if (!p.fbShared)
            {
                p.fbShared = true;
                p.chip += lobby().shareReward;
                pushBalance(p);
            }
        });
        on("CASH_OUT.GET_DATA", (s, req) =>
        {
            OutBounMessage o = ok("CASH_OUT.GET_DATA");
            o.writeByte(lobby().telcos.Count);
            foreach (string[] t in lobby().telcos)
            {
                o.writeAcii(t[0]);
                o.writeString(t[1]);
            }
            o.writeByte(lobby().cards.Count);
            foreach (int[] c in lobby().cards)
            {
                o.writeInt(c[0]);
                o.writeInt(c[1]);
            }
            o.writeString(lobby().cashOutNote);
            s.send(o);
        });
        on("CASH_OUT.EXCHANGE_ITEM", (s, req) =>
        {
            Player p = s.player;
            string code = req.readAscii();
            int value = req.readInt();
            string[] telco = lobby().telcos.Find(t => t[0] == code);
            int[] card = lobby().cards.Find(c => c[0] == value);
            if (telco == null || card == null || p.chip < card[1])
            {
                s.fail("CASH_OUT.EXCHANGE_ITEM", telco == null || card == null ? "Thẻ không hợp lệ." : "Bạn không đủ CHIP để đổi thẻ này.");
                return;
            }
            p.chip -= card[1];
            p.cashOuts.Add(new CashOut { detail = telco[1] + " " + App.formatMoney(value + ""), status = "Đang chờ duyệt", money = App.formatMoney(value + "") });
            OutBounMessage o = ok("CASH_OUT.EXCHANGE_ITEM");
            o.writeString("Yêu cầu đổi thẻ " + telco[1] + " " + App.formatMoney(value + "") + " đã được ghi nhận, vui lòng chờ duyệt.");
            s.send(o);
            pushBalance(p);
        });
        on("CASH_OUT.GET_HISTORY", (s, req) =>
        {
            List<CashOut> list = s.player.cashOuts;
            OutBounMessage o = ok("CASH_OUT.GET_HISTORY");
            o.writeByte(list.Count);
            for (int i = list.Count - 1; i >= 0; i--)
            {
                o.writeString(list[i].detail);
                o.writeString(list[i].status);
                o.writeString(list[i].money);
                o.writeString(list[i].invoice);
            }
            s.send(o);
        });
        on("CASH_OUT.GET_POLICY", (s, req) =>
        {
            OutBounMessage o = ok("CASH_OUT.GET_POLICY");
            o.writeString(lobby().policyTitle);
            o.writeByte(lobby().policy.Count);
            foreach (string[] row in lobby().policy)
            {
                Array.ForEach(row, o.writeString);
            }
            s.send(o);
        });
        on("GET_REMAIN_SPIN", (s, req) =>
        {
            OutBounMessage o = ok("GET_REMAIN_SPIN");
            o.writeInt(s.player.spins);
            s.send(o);
        });
        on("SPIN_LUCKY_WHEEL", (s, req) =>
        {
            Player p = s.player;
            if (p.spins <= 0)
            {
                s.fail("SPIN_LUCKY_WHEEL", "Bạn đã hết lượt quay.");
                return;
            }
            int prize = random.Next(lobby().prizes.Count);
            p.spins--;
            p.chip += lobby().prizes[prize];
            OutBounMessage o = ok("SPIN_LUCKY_WHEEL");
            o.writeByte(prize);
            o.writeString("CHIP");
            o.writeInt(lobby().prizes[prize]);
            s.send(o);
            pushBalance(p);
        });
        on("ROULETTE.GET_DATA", (s, req) =>
        {
            OutBounMessage o = ok("ROULETTE.GET_DATA");
            o.writeByte(lobby().spinPackages.Count);
            foreach (int[] pack in lobby().spinPackages)
            {
                o.writeByte(pack[0]);
                o.writeInt(pack[1]);
            }
            s.send(o);
        });
        on("BUY_ITEM", (s, req) =>
        {
            Player p = s.player;
            string item = req.readAscii();
            int num = req.readByte();
            int[] pack = item == "WOODEN_WHEEL" ? lobby().spinPackages.Find(x => x[0] == num) : null;
            if (pack == null || p.chip < pack[1])
            {
                s.fail("BUY_ITEM", pack == null ? "Vật phẩm không tồn tại." : "Bạn không đủ CHIP để mua.");
                return;
            }
            p.chip -= pack[1];
            p.spins += num;
            s.send(ok("BUY_ITEM"));
            pushBalance(p);
        });
    }
}
