// Stand-in for the app's servers (EDS/EPG login, the aikanvod catalogue, the aikan gateway): the host and the
// static API. Listens on 127.0.0.1 ports 8082 (EDS/EPG), 80 (aikanvod) and 443 (gw.aikan, with the certificate
// that setup.sh makes). State (sessions, favourites, bookmarks, bullets, viewing time, play reports, paid products) is kept in
// memory and starts empty at each Start.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Stubs
{
    public enum UpgradeMode { None, Optional, Forced }

    /// <summary>The running server. Dispose (or Stop) ends it.</summary>
    public sealed class StubServer : IDisposable
    {
        /// <summary>What upgrade.jsp offers: nothing (default), an optional or a forced upgrade.</summary>
        public static UpgradeMode Upgrade { get; set; } = UpgradeMode.None;
        /// <summary>This folder (stubs/Server): data.json and the certificate files live here.</summary>
        public static string Folder => Path.GetDirectoryName(Here());
        static string Here([CallerFilePath] string p = "") => p;

        readonly WebApplication app;
        StubServer(WebApplication a) { app = a; }

        /// <summary>Starts the server with the given data file (default data.json here) and empty state.</summary>
        public static StubServer Start(string dataFile = null)
        {
            Catalog.Load(dataFile ?? Path.Combine(Folder, "data.json"));
            Store.Reset();
            var b = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            b.Logging.ClearProviders();
            b.Configuration.Sources.Clear(); // no appsettings, no ASPNETCORE_* settings: only the listeners below
            string crt = Path.Combine(Folder, "gw-cert.pem"), key = Path.Combine(Folder, "gw-key.pem");
            var cert = File.Exists(crt) && File.Exists(key) ? X509Certificate2.CreateFromPemFile(crt, key) : null;
            if (cert == null) Console.Error.WriteLine("stub server: no " + crt + " (run stubs/Server/setup.sh); port 443 not served");
            b.WebHost.ConfigureKestrel(k =>
            {
                k.Listen(IPAddress.Loopback, 8082);
                k.Listen(IPAddress.Loopback, 80);
                if (cert != null) k.Listen(IPAddress.Loopback, 443, o => o.UseHttps(cert));
            });
            var app = b.Build();
            ((IApplicationBuilder)app).Run(Handle);
            app.StartAsync().GetAwaiter().GetResult();
            return new StubServer(app);
        }

        public void Stop() => app.StopAsync().GetAwaiter().GetResult();
        public void Dispose() { Stop(); ((IDisposable)app).Dispose(); }

        /// <summary>The only way to mark a product paid for a user (phone number, or "guest-" + MAC for a guest).</summary>
        public static void MarkPaid(string userId, string productId) { lock (Store.Gate) Store.User(userId).Paid.Add(productId); }

        /// <summary>The query strings of the requests the server has had for a path since it started (what the app asked).</summary>
        public static List<string> Requests(string path) { lock (Store.Gate) return Store.Asked.TryGetValue(path, out var l) ? new List<string>(l) : new List<string>(); }

        /// <summary>The gateway forgets its login tokens, as when they expire: gateway calls with one fail until the app logs in again.</summary>
        public static void ExpireGatewayTokens() { lock (Store.Gate) Store.MTokens.Clear(); }

        /// <summary>Paths answered with the given text (HTTP 200, no headers of their own) in place of their reply, as a server in trouble
        /// answers; a test sets and clears it.</summary>
        public static readonly Dictionary<string, string> Answers = new Dictionary<string, string>();

        /// <summary>The play traces and user actions a user's app has sent, each as its path and query.</summary>
        public static string[] Reports(string userId) { lock (Store.Gate) return Store.User(userId).Reports.ToArray(); }

        /// <summary>dotnet run --project stubs/Server [--data FILE] [--upgrade none|optional|forced];
        /// STUB_SERVER_UPGRADE sets the upgrade too.</summary>
        public static void Main(string[] args)
        {
            string data = null, up = Environment.GetEnvironmentVariable("STUB_SERVER_UPGRADE");
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
                else if (args[i] == "--upgrade" && i + 1 < args.Length) up = args[++i];
                else if (args[i].StartsWith("--upgrade=")) up = args[i].Substring(10);
            }
            if (!string.IsNullOrEmpty(up)) Upgrade = Enum.Parse<UpgradeMode>(up, true);
            using (var s = Start(data))
            {
                Console.WriteLine("stub server: 127.0.0.1 ports 8082, 80, 443; upgrade " + Upgrade + "; Ctrl+C stops");
                s.app.WaitForShutdown();
            }
        }

        static readonly JsonSerializerOptions Out = new JsonSerializerOptions
            { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping, DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull };

        static async Task Handle(HttpContext ctx)
        {
            string text;
            using (var sr = new StreamReader(ctx.Request.Body)) text = await sr.ReadToEndAsync();
            JsonNode body = null;
            try { if (text.Trim().Length > 0) body = JsonNode.Parse(text); } catch (JsonException) { }
            var r = new Req { Ctx = ctx, Body = body };
            object reply;
            try
            {
                lock (Store.Gate)
                {
                    if (!Store.Asked.TryGetValue(ctx.Request.Path.Value, out var asked)) Store.Asked[ctx.Request.Path.Value] = asked = new List<string>();
                    asked.Add(ctx.Request.QueryString.Value);
                    reply = Answers.TryGetValue(ctx.Request.Path.Value, out var given) ? given : Routes.Dispatch(r);
                    if (reply != null && !(reply is string) && !(reply is byte[])) reply = JsonSerializer.Serialize(reply, Out);
                }
            }
            catch (Exception e) { Console.Error.WriteLine("stub server: " + ctx.Request.Path + ": " + e); ctx.Response.StatusCode = 500; return; }
            if (reply == null) { ctx.Response.StatusCode = 404; return; }
            if (reply is byte[] png) { ctx.Response.ContentType = "image/png"; ctx.Response.ContentLength = png.Length; await ctx.Response.Body.WriteAsync(png); return; }
            var s = (string)reply;
            ctx.Response.ContentType = (s.StartsWith("{") ? "application/json" : s.StartsWith("<") ? "text/html" : "text/plain") + "; charset=utf-8";
            await ctx.Response.WriteAsync(s);
        }

        /// <summary>Checks the session, token and mToken a call sends (an unknown one fails) and sets the caller.</summary>
        internal static bool Auth(Req r)
        {
            string h = r.Header("EpgSession") + ";" + r.Header("Cookie");
            string sid = Cred(h, "JSESSIONID"), tok = Cred(h, "premsisdn"), mt = Cred(h, "mToken");
            if ((sid != "" && !Store.Sessions.ContainsKey(sid)) || (tok != "" && !Store.Tokens.Contains(tok)) || (mt != "" && !Store.MTokens.ContainsKey(mt))) return false;
            r.User = sid != "" ? Store.Sessions[sid] : mt != "" ? Store.MTokens[mt] : "";
            return true;
        }
        internal static string Cred(string header, string name)
        {
            var m = Regex.Match(header ?? "", name + "=([^;]*)");
            return m.Success ? m.Groups[1].Value.Trim() : "";
        }
    }

    internal class Req
    {
        public HttpContext Ctx;
        public JsonNode Body;
        public string User = "";
        public User U => Store.User(User);
        public string Header(string name) => Ctx.Request.Headers[name].ToString();
        /// <summary>A field from the query string, else from the JSON body.</summary>
        public string Q(string k)
        {
            string v = Ctx.Request.Query[k];
            if (!string.IsNullOrEmpty(v)) return v;
            var n = (Body as JsonObject)?[k];
            return n == null ? null : n is JsonValue jv && jv.TryGetValue(out string str) ? str : n.ToJsonString();
        }
        public int N(string k, int d) => int.TryParse(Q(k), out var n) ? n : d;
    }

    internal class Mark { public string item, sub, range, time, terminal; public long seq; }
    internal class Bullet { public int id, min, sec, type, vip; public string user, video, content, css; }
    internal class User
    {
        public List<string> Favs = new List<string>();
        public Dictionary<string, Mark> Marks = new Dictionary<string, Mark>();
        public HashSet<string> Paid = new HashSet<string>();
        public List<(long at, int secs)> Views = new List<(long, int)>();
        public List<string> Reports = new List<string>();
    }

    internal static class Store
    {
        public static readonly object Gate = new object();
        public static Dictionary<string, string> Sessions, MTokens;
        public static HashSet<string> Tokens;
        public static Dictionary<string, User> Users;
        public static Dictionary<string, List<string>> Asked;
        public static List<Bullet> Bullets;
        public static long Seq;
        /// <summary>Each user's bound devices (ID, last login time), and the device a login refused at the limit waits to bind.</summary>
        public static Dictionary<string, List<(string id, long at)>> Devices;
        public static Dictionary<string, string> Waiting;
        public static void Reset()
        {
            Sessions = new Dictionary<string, string>(); MTokens = new Dictionary<string, string>();
            Tokens = new HashSet<string>(); Users = new Dictionary<string, User>(); Asked = new Dictionary<string, List<string>>(); Bullets = new List<Bullet>();
            Devices = new Dictionary<string, List<(string id, long at)>>(); Waiting = new Dictionary<string, string>();
            foreach (var d in Catalog.D.devices) for (int i = 0; i < d.Value.Count; i++) Devs(d.Key).Add((d.Value[i], 1600000000000 + i * 86400000L));
        }
        public static List<(string id, long at)> Devs(string user)
        {
            if (!Devices.TryGetValue(user ?? "", out var d)) Devices[user ?? ""] = d = new List<(string id, long at)>();
            return d;
        }
        public static User User(string id)
        {
            if (!Users.TryGetValue(id ?? "", out var u)) Users[id ?? ""] = u = new User();
            return u;
        }
        public static string NewId(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 20);
        public static string NewToken() { var t = NewId("t"); Tokens.Add(t); return t; }
        public static (string sid, string token) SignIn(string user)
        {
            var sid = NewId("s");
            Sessions[sid] = user;
            return (sid, NewToken());
        }
    }
}
