// Stands in for the game's servers: `dotnet run --project stubs/GameServer [--http-port N] [--socket-port N]`.
using System;
using System.Threading;

namespace BriteNo.GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int httpPort = 5080, socketPort = 5081;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--http-port" && i + 1 < args.Length && int.TryParse(args[++i], out var h)) httpPort = h;
                else if (args[i] == "--socket-port" && i + 1 < args.Length && int.TryParse(args[++i], out var s)) socketPort = s;
                else
                {
                    Console.Error.WriteLine("usage: GameServer [--http-port N (5080)] [--socket-port N (5081)]");
                    return 2;
                }
            }
            using var server = new Server();
            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.Set(); };
            server.Log += line => Console.WriteLine(line);
            server.Start(httpPort, socketPort);
            Console.WriteLine($"Game server stand-in: API http://127.0.0.1:{server.HttpPort}/api/<Method>, " +
                              $"lobby socket 127.0.0.1:{server.SocketPort}, {server.Accounts.Count} accounts from {server.DataDirectory}. Ctrl+C stops.");
            stop.Wait();
            return 0;
        }
    }
}
