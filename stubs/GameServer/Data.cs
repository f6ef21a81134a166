// Stand-in for the game server's database: the players and data seeded from data.json, kept in memory.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

public partial class ServerData
{
    public string hotline, refine = "0";
    public List<Player> players = new List<Player>();

    public static ServerData load(string path)
    {
        JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, PropertyNameCaseInsensitive = true };
        return JsonSerializer.Deserialize<ServerData>(File.ReadAllText(path), options);
    }
}

public partial class Player
{
    public long id;
    public string nickName, pass, fullName = "", status = "", avatar = "0", phone = "", email = "", birthDate = "", currPath = "";
    public long chip, man;
    public int sex;
    public List<long> friends = new List<long>();
    public List<long> invites = new List<long>();
}
