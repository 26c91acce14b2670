// Stands in for the version service and the web cache: HTTP on 127.0.0.1, in the encodings of HttpClient.VersionCheck and WebCommon.WebCache.
using System;
using System.Collections.Generic;
using System.IO;
using BrariRio.ClientAPI;
using HttpClient;
using Lantevan.common;
using LitJson;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Thrift.Protocol;

namespace GameServer
{
    public static class WebServices
    {
        // The app version published: GAMESERVER_APP_VERSION, read at the start (default 1.0.0); a
        // newer one than the client's asks it to update.
        public static string AppVersion = Environment.GetEnvironmentVariable("GAMESERVER_APP_VERSION") ?? "1.0.0";

        // Resource modules 0 (USA), 1 (Russia), 2 (Halloween): the files in packs/<module>/ (blank
        // art bundles, copied beside the program) make version 1 of that module.
        const int ModuleCount = 3;
        static readonly string packsDir = Path.Combine(AppContext.BaseDirectory, "packs");
        static readonly string cacheDir = Path.Combine(AppContext.BaseDirectory, "data", "webcache");
        static readonly IGameMessageFactory assetFactory = new com.lantevan.message.common.MessageFactory();

        public static WebApplication Start(int versionPort, int cachePort)
        {
            WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls("http://127.0.0.1:" + versionPort, "http://127.0.0.1:" + cachePort);
            WebApplication app = builder.Build();
            string version = "*:" + versionPort;
            string cache = "*:" + cachePort;

            app.MapGet("/version", (HttpRequest r) =>
                Results.Text(JsonMapper.ToJson(CheckVersion(r.Query["pkg"], r.Query["version"])), "application/json")).RequireHost(version);
            app.MapGet("/resource", (HttpRequest r) =>
                Results.Bytes(Typed(Packs(int.Parse(r.Query["module"]), int.Parse(r.Query["version"]), "http://" + r.Host)))).RequireHost(version);
            app.MapGet("/packs/{module:int}/{file}", (int module, string file) =>
                Results.File(Path.Combine(packsDir, module.ToString(), file))).RequireHost(version);

            app.MapPut("/webcache", async (HttpRequest r) =>
            {
                MemoryStream body = new MemoryStream();
                await r.Body.CopyToAsync(body);
                string path = CachePath(r.Query["pkg"], r.Query["key"]);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                // Written aside then moved, so a GET never reads a half-written value.
                File.WriteAllBytes(path + ".part", body.ToArray());
                File.Move(path + ".part", path, true);
                return Results.Ok();
            }).RequireHost(cache);
            app.MapGet("/webcache", (HttpRequest r) =>
            {
                string path = CachePath(r.Query["pkg"], r.Query["key"]);
                return File.Exists(path) ? Results.Bytes(File.ReadAllBytes(path)) : Results.NotFound();
            }).RequireHost(cache);

            app.Start();
            return app;
        }

        public static bool IsOlder(string version)
        {
            Version v;
            return Version.TryParse(version, out v) && v < Version.Parse(AppVersion);
        }

        static VersionResponse CheckVersion(string pkg, string version)
        {
            List<string> modules = new List<string>();
            for (int i = 0; i < ModuleCount; i++)
            {
                modules.Add(PackFiles(i).Length > 0 ? "1" : "0");
            }
            VersionResponse response = new VersionResponse();
            response.needUpdate = IsOlder(version);
            response.forceUpdate = "0";
            response.version = AppVersion;
            response.resourceVersion = string.Join("_", modules);
            response.notes = "Version " + AppVersion + " is out.";
            response.url = "market://details?id=" + pkg;
            return response;
        }

        /// <summary>
        /// The module's pack files when the client's version of it is older than the pack's.
        /// </summary>
        static AssetVersionInfo Packs(int module, int version, string baseUrl)
        {
            AssetVersionInfo info = new AssetVersionInfo();
            info.AssetMap = new Dictionary<string, AssetBean>();
            if (version < 1)
            {
                foreach (string path in PackFiles(module))
                {
                    string name = Path.GetFileName(path);
                    AssetBean bean = new AssetBean();
                    bean.URL = baseUrl + "/packs/" + module + "/" + name;
                    bean.Size = (int)(new FileInfo(path).Length / 1000);
                    info.AssetMap[name] = bean;
                }
            }
            return info;
        }

        static string[] PackFiles(int module)
        {
            string dir = Path.Combine(packsDir, module.ToString());
            return Directory.Exists(dir) ? Directory.GetFiles(dir) : new string[0];
        }

        // The message's factory index (2 bytes, big-endian), then its compact Thrift bytes.
        static byte[] Typed(TBase msg)
        {
            short index = assetFactory.getIndex(msg);
            byte[] data = assetFactory.serialize(msg);
            byte[] body = new byte[data.Length + 2];
            body[0] = (byte)(index >> 8);
            body[1] = (byte)index;
            data.CopyTo(body, 2);
            return body;
        }

        static string CachePath(string pkg, string key)
        {
            return Path.Combine(cacheDir, Uri.EscapeDataString(pkg), Uri.EscapeDataString(key));
        }
    }
}
