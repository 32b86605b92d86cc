// Stand-in for the Facebook sign-in SDK (not the real service): the account is the one FB_USER_NAME and FB_USER_EMAIL name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Web;

namespace Facebook.Unity
{
    public enum HttpMethod { GET, POST, DELETE }

    public interface ILoginResult { string Error { get; } bool Cancelled { get; } string RawResult { get; } }

    public interface IGraphResult { string RawResult { get; } string Error { get; } }

    public class Result : ILoginResult, IGraphResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public string RawResult { get; set; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; set; }
        public string TokenString { get; set; }
    }

    public static class FB
    {
        static string name, mail;

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get; private set; }

        /// <summary>
        /// The hide callback is never called here. The SDK calls it when its own UI hides or shows
        /// the game.
        /// </summary>
        public static void Init(Action onInit, Action<bool> onHide)
        {
            IsInitialized = true;
            onInit?.Invoke();
        }

        /// <summary>
        /// The permissions are ignored and no login dialog appears. The account comes from the
        /// environment, and it counts as cancelled unless both variables are set.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> perms, Action<ILoginResult> callback)
        {
            name = Environment.GetEnvironmentVariable("FB_USER_NAME");
            mail = Environment.GetEnvironmentVariable("FB_USER_EMAIL");
            IsLoggedIn = !string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(mail);
            string token = IsLoggedIn ? Guid.NewGuid().ToString("N") : null;
            AccessToken.CurrentAccessToken = IsLoggedIn ? new AccessToken { TokenString = token } : null;
            callback?.Invoke(new Result { Cancelled = !IsLoggedIn, RawResult = IsLoggedIn ? "{\"access_token\":\"" + token + "\"}" : "{\"cancelled\":true}" });
        }

        public static void API(string query, HttpMethod method, Action<IGraphResult> callback)
        {
            string[] parts = (query ?? "").Split('?', 2);
            var q = HttpUtility.ParseQueryString(parts.Length > 1 ? parts[1] : "");
            var r = new Result();
            if (!IsLoggedIn || q["access_token"] != AccessToken.CurrentAccessToken?.TokenString || parts[0].Trim('/') != "me")
            {
                r.Error = "Invalid OAuth access token";
                r.RawResult = "{\"error\":{\"message\":\"" + r.Error + "\"}}";
            }
            else
            {
                var me = new Dictionary<string, string>();
                foreach (string f in (q["fields"] ?? "").Split(','))
                {
                    if (f == "name") me[f] = name;
                    if (f == "email") me[f] = mail;
                    // The id is derived from the mail here, whereas the Graph API gives the
                    // account's own Facebook id.
                    if (f == "id") me[f] = ((uint)mail.Aggregate(7, (h, c) => h * 31 + c)).ToString("D10");
                }
                r.RawResult = JsonSerializer.Serialize(me, new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
            }
            callback?.Invoke(r);
        }
    }
}

namespace Facebook.MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json)
        {
            try { using (JsonDocument d = JsonDocument.Parse(json)) return Convert(d.RootElement); }
            catch (Exception) { return null; }
        }

        static object Convert(JsonElement e) => e.ValueKind switch
        {
            JsonValueKind.Object => e.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value)),
            JsonValueKind.Array => e.EnumerateArray().Select(Convert).ToList(),
            JsonValueKind.String => e.GetString(),
            JsonValueKind.Number => e.TryGetInt64(out long n) ? n : (object)e.GetDouble(),
            JsonValueKind.True => true,
            JsonValueKind.False => false,
            _ => null
        };
    }
}
