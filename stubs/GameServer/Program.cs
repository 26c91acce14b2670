// Stands in for the game's servers: the TCP game server, the version service and the web cache, on 127.0.0.1.
using System;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;

namespace GameServer
{
    public static class Program
    {
        public const int GamePort = 10000;
        public const int VersionPort = 8181;
        public const int WebCachePort = 57777;

        public static void Main()
        {
            GameService.Start(GamePort);
            WebApplication web = WebServices.Start(VersionPort, WebCachePort);
            // The ad server (8080) is started here once it is written.
            Console.WriteLine("GameServer listening on 127.0.0.1: game " + GamePort + ", version " + VersionPort + ", webcache " + WebCachePort);
            // Runs until Ctrl+C or SIGTERM; standard input is not read.
            web.WaitForShutdown();
        }
    }
}
