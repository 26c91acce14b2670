// Stands in for the ad server: HTTP on 127.0.0.1, in the encodings of Lantevan.Transport.AdsTransport and FTAdGlobalSetting.
using System;
using System.Collections.Generic;
using System.IO;
using Lantevan.Transport;
using LitJson;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace GameServer
{
    /// <summary>
    /// Its data are the files in AdData/ beside the program: ads.json (the ad list as sent),
    /// felad.txt (the settings text as sent), images/ (the images the list links to) and
    /// giftcodes.txt (a line a code: code, type, count; type 1 is coins, any other diamonds).
    /// </summary>
    public static class AdServer
    {
        static readonly string dataDir = Path.Combine(AppContext.BaseDirectory, "AdData");
        static readonly HashSet<string> redeemed = new HashSet<string>();

        public static WebApplication Start(int port)
        {
            WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls("http://127.0.0.1:" + port);
            WebApplication app = builder.Build();

            app.MapPost("/ads-server/getGameBannerAds", () =>
                Results.Text(File.ReadAllText(Path.Combine(dataDir, "ads.json")), "application/json"));
            app.MapGet("/ads-server/felad", () =>
                Results.Text(File.ReadAllText(Path.Combine(dataDir, "felad.txt"))));
            app.MapGet("/ads-server/images/{file}", (string file) =>
                Results.File(Path.Combine(dataDir, "images", Path.GetFileName(file))));
            app.MapPost("/ads-server/getGift", async (HttpRequest r) =>
            {
                GiftRemote remote = JsonMapper.ToObject<GiftRemote>(await new StreamReader(r.Body).ReadToEndAsync());
                GiftPackage gift = Redeem(remote.code);
                return gift == null ? Results.NotFound() : Results.Text(JsonMapper.ToJson(gift), "application/json");
            });

            app.Start();
            return app;
        }

        /// <summary>The gift of a known code the first time it is redeemed; null otherwise.</summary>
        static GiftPackage Redeem(string code)
        {
            foreach (string line in File.ReadAllLines(Path.Combine(dataDir, "giftcodes.txt")))
            {
                string[] cols = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (cols.Length == 3 && cols[0] == code)
                {
                    lock (redeemed)
                    {
                        return redeemed.Add(code) ? new GiftPackage { type = int.Parse(cols[1]), count = int.Parse(cols[2]) } : null;
                    }
                }
            }
            return null;
        }
    }
}
