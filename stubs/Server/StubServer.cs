// Stand-in for the game's registration server and the OneSignal REST API (not the real services), on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

public class StubServer
{
    public readonly List<string> Mails = new List<string>();
    public readonly List<string> Notifications = new List<string>();
    readonly HttpListener listener = new HttpListener();

    public StubServer(int port) { listener.Prefixes.Add("http://127.0.0.1:" + port + "/"); }

    public void Start()
    {
        listener.Start();
        new Thread(Loop) { IsBackground = true }.Start();
    }

    public void Stop() { listener.Close(); }

    void Loop()
    {
        while (true)
        {
            HttpListenerContext c;
            try { c = listener.GetContext(); } catch (Exception) { return; }
            int code = 404; string body = "not found";
            try
            {
                string text = new StreamReader(c.Request.InputStream).ReadToEnd(), path = c.Request.Url.AbsolutePath;
                bool post = c.Request.HttpMethod == "POST";
                if (post && path == "/registro") (code, body) = Register(text);
                // No Authorization header is checked, unlike the OneSignal REST API, which rejects
                // requests without the app's REST API key.
                if (post && path == "/api/v1/notifications") (code, body) = Notify(text);
                byte[] b = Encoding.UTF8.GetBytes(body);
                c.Response.StatusCode = code;
                c.Response.OutputStream.Write(b, 0, b.Length);
                c.Response.Close();
            }
            catch (Exception) { }
        }
    }

    static string Str(JsonElement o, string key) =>
        o.ValueKind == JsonValueKind.Object && o.TryGetProperty(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : null;

    static JsonElement Parse(string text)
    {
        try { return JsonDocument.Parse(text).RootElement; } catch (JsonException) { return default; }
    }

    (int, string) Register(string text)
    {
        string mail = Str(Parse(text), "mail");
        if (string.IsNullOrWhiteSpace(mail)) return (400, "expected a JSON body with a string \"mail\"");
        int id;
        lock (Mails) { Mails.Add(mail); id = Mails.Count; }
        Console.WriteLine("registro " + id + ": " + mail);
        return (200, id.ToString());
    }

    (int, string) Notify(string text)
    {
        JsonElement r = Parse(text);
        var ids = new List<string>();
        if (Str(r, "app_id") is string a && a != "" && r.TryGetProperty("include_player_ids", out JsonElement p) && p.ValueKind == JsonValueKind.Array)
            foreach (JsonElement e in p.EnumerateArray())
                if (e.ValueKind == JsonValueKind.String && e.GetString() != "") ids.Add(e.GetString());
        if (ids.Count == 0) return (400, "{\"errors\": [\"app_id and include_player_ids are required\"]}");
        lock (Notifications) Notifications.Add(text);
        Console.WriteLine("notification for " + string.Join(", ", ids) + ": " + (r.TryGetProperty("contents", out JsonElement ct) ? Str(ct, "en") : null));
        return (200, "{\"id\": \"" + Guid.NewGuid() + "\", \"recipients\": " + ids.Count + "}");
    }

    static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
        new StubServer(port).Start();
        Console.WriteLine("server listening on http://127.0.0.1:" + port + "/");
        new ManualResetEvent(false).WaitOne();
    }
}
