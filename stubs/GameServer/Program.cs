// Stands in for the game's servers: the TCP game server, the version service, the web cache and the ad server, on 127.0.0.1.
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
        public const int AdPort = 8080;

        /// <summary>Starts every service in the background (the tests start them this way).</summary>
        public static WebApplication Start()
        {
            GameService.Start(GamePort);
            AdServer.Start(AdPort);
            return WebServices.Start(VersionPort, WebCachePort);
        }

        public static void Main()
        {
            WebApplication web = Start();
            Console.WriteLine("GameServer listening on 127.0.0.1: game " + GamePort + ", version " + VersionPort + ", webcache " + WebCachePort + ", ads " + AdPort);
            // Runs until Ctrl+C or SIGTERM; standard input is not read.
            web.WaitForShutdown();
        }
    }
}
