// Stand-in for the game server: the console entry. `GameServer <port> [datafile]` listens on
// 127.0.0.1:<port>, prints one line per connection and per message received/sent, and runs until
// Ctrl+C, or until its standard input closes when that input is a terminal or a pipe (a background
// job's /dev/null or a closed input does not stop it).
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: GameServer <port> [datafile]   (the port is required; 0 picks a free one)");
                return 1;
            }
            Server server = new Server(args.Length > 1 ? args[1] : null);
            server.Log = Console.WriteLine;
            port = server.Start(port);
            Console.WriteLine("game server stand-in listening on 127.0.0.1:" + port);

            string input = null;
            try
            {
                input = new FileInfo("/proc/self/fd/0").LinkTarget;
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
            if (input != null && input != "/dev/null")
            {
                while (Console.In.ReadLine() != null)
                {
                }
            }
            else
            {
                Thread.Sleep(Timeout.Infinite);
            }
            server.Stop();
            return 0;
        }
    }
}
