// Stand-in for the game server's profile commands: player profile, profile update, password change, VIP points.
using System.Collections.Generic;

public partial class Player
{
    public long vip;
    public List<Achievement> achievements = new List<Achievement>();
}

public class Achievement
{
    public string game, name;
    public int win, lose, draw;
    public long score;
}

public partial class ServerData
{
    public long[] vipLevels = new long[0];
}

public partial class GameServer
{
    partial void registerProfile()
    {
        on("PLAYER_PROFILE", (s, req) =>
        {
            long id = req.readLong();
            req.readByte();
            Player p = findPlayer(id) ?? findPlayer(req.readAscii());
            if (p == null)
            {
                s.fail("PLAYER_PROFILE", "Không tìm thấy người chơi.");
                return;
            }
            OutBounMessage o = ok("PLAYER_PROFILE");
            o.writeAcii(p.nickName);
            o.writeString(p.fullName);
            o.writeAcii(p.avatar);
            o.writeByte(p.sex);
            o.writeAcii(p.birthDate);
            o.writeString(p.status);
            o.writeLong(p.chip);
            o.writeLong(p.man);
            o.writeAcii(p.phone);
            o.writeAcii(p.email);
            o.writeAcii("");
            o.writeAcii("");
            o.writeByte(0);
            o.writeAcii("");
            o.writeString("");
            o.writeAcii("");
            o.writeString("");
            o.writeLong(0);
            o.writeByte(0);
            o.writeByte(0);
            o.writeByte(p.achievements.Count);
            foreach (Achievement a in p.achievements)
            {
                long level = a.score / 1000 + 1;
                o.writeAcii(a.game);
                o.writeString(a.name);
                o.writeString(a.name);
                o.writeInt(a.win);
                o.writeInt(a.lose);
                o.writeInt(a.draw);
                o.writeShort((int)level);
                o.writeLong(a.score);
                o.writeLong((level - 1) * 1000);
                o.writeLong(level * 1000);
            }
            o.writeByte(0);
            s.send(o);
        });
        on("UPDATE_PROFILE", (s, req) =>
        {
            string fullName = req.readString();
            int sex = req.readByte();
            string birthDate = req.readAscii();
            string status = req.readString();
            if (req.readString() != s.player.pass)
            {
                s.fail("UPDATE_PROFILE", "Mật khẩu không đúng.");
                return;
            }
            req.readString();
            Player p = s.player;
            p.fullName = fullName;
            p.sex = sex;
            p.birthDate = birthDate;
            p.status = status;
            p.phone = req.readString();
            s.send(ok("UPDATE_PROFILE"));
        });
        on("CHANGE_PASSWORD", (s, req) =>
        {
            if (req.readString() != s.player.pass)
            {
                s.fail("CHANGE_PASSWORD", "Mật khẩu cũ không đúng.");
                return;
            }
            s.player.pass = req.readString();
            s.send(ok("CHANGE_PASSWORD"));
        });
        on("CASH_OUT.GET_PLAYER_VIP_POINT", (s, req) =>
        {
            Player p = findPlayer(req.readString());
            OutBounMessage o = ok("CASH_OUT.GET_PLAYER_VIP_POINT");
            if (p.phone.Length == 0)
            {
                o.writeString("Chưa kích hoạt VIP");
                o.writeInt(-1);
                o.writeInt(-1);
            }
            else
            {
                int level = 0;
                while (level + 1 < data.vipLevels.Length && p.vip >= data.vipLevels[level + 1]) level++;
                o.writeString("VIP " + level);
                o.writeInt((int)p.vip);
                o.writeInt((int)data.vipLevels[System.Math.Min(level + 1, data.vipLevels.Length - 1)]);
            }
            s.send(o);
        });
    }
}
