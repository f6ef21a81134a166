// Runs the game server stand-in alone: dotnet run --project stubs/GameServer -- --port 8080 [--seed N]
using System;
using System.Threading;

public static class Program
{
    public static void Main(string[] args)
    {
        int port = 8080, seed = 0;
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--port") port = int.Parse(args[i + 1]);
            if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
        }
        GameServer server = GameServer.start(port, seed);
        Console.WriteLine("Game server on ws://127.0.0.1:" + server.port);
        Thread.Sleep(Timeout.Infinite);
    }
}
