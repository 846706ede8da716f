// Stands in for the game's servers: the HTTP API (POST /api/<Method> with a JSON body) and the web pages
// (GET /pages/<Name>), served by a small HTTP/1.1 server on a TcpListener.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BriteNo.GameServer
{
    public partial class Server
    {
        readonly Dictionary<string, string> pages;

        /// <summary>API method name (case-insensitive) → handler of the request's JSON body; the result is sent as JSON.</summary>
        public IDictionary<string, Func<JObject, object>> ApiMethods { get; } =
            new Dictionary<string, Func<JObject, object>>(StringComparer.OrdinalIgnoreCase);

        void AddApiMethods()
        {
            ApiMethods["RegisterPlayer"] = RegisterPlayer;
        }

        static readonly Regex UserNameChars = new Regex(@"^[A-Za-z0-9_.@]+$");

        object RegisterPlayer(JObject body)
        {
            string name = ((string)body["UserName"] ?? "").Trim();
            string password = (string)body["Password"] ?? "";
            string email = ((string)body["EmailId"] ?? "").Trim();
            if (name.Length == 0) return Fail("Please enter a user name.");
            if (!UserNameChars.IsMatch(name)) return Fail("The user name may contain only letters, digits, '_', '.' and '@'.");
            if (password.Length < 6) return Fail("The password must be at least 6 characters long.");
            lock (accounts)
            {
                if (accounts.Any(a => string.Equals(a.UserEmail, name, StringComparison.OrdinalIgnoreCase)
                                   || string.Equals(a.UserName, name, StringComparison.OrdinalIgnoreCase)))
                    return Fail("This user name is already taken.");
                if (email.Length > 0 && accounts.Any(a => string.Equals(a.EmailId, email, StringComparison.OrdinalIgnoreCase)))
                    return Fail("This e-mail address is already registered.");
                var account = AddAccount(new Account
                {
                    UserEmail = name, UserName = name, Password = password, EmailId = email,
                    SkinID = (int?)body["SkinID"] ?? 1,
                    IsPlayMoney = true, PlayerChip = 10000, LoginDay = -1,
                    ProfileImageSource = "DefaultAvatar1",
                });
                return new { Status = true, Message = "Registration successful.", UserId = account.UserId };
            }
        }

        static object Fail(string message) => new { Status = false, Message = message };

        // ---- HTTP/1.1 ----

        void ServeHttp(TcpClient client)
        {
            var stream = new BufferedStream(client.GetStream());
            while (true)
            {
                string requestLine = ReadHttpLine(stream);
                if (string.IsNullOrEmpty(requestLine)) return;
                string[] parts = requestLine.Split(' ');
                if (parts.Length < 3) return;
                var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                for (string h; !string.IsNullOrEmpty(h = ReadHttpLine(stream));)
                {
                    int colon = h.IndexOf(':');
                    if (colon > 0) headers[h.Substring(0, colon).Trim()] = h.Substring(colon + 1).Trim();
                }
                if (headers.TryGetValue("Expect", out var expect) && expect.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
                {
                    stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"));
                    stream.Flush();
                }
                string body = Encoding.UTF8.GetString(ReadHttpBody(stream, headers));
                var (status, contentType, reply) = Route(parts[0], parts[1], body);

                bool close = parts[2] == "HTTP/1.0" || (headers.TryGetValue("Connection", out var c)
                                                        && c.Equals("close", StringComparison.OrdinalIgnoreCase));
                byte[] content = Encoding.UTF8.GetBytes(reply);
                string head = $"HTTP/1.1 {status} {StatusText(status)}\r\nContent-Type: {contentType}; charset=utf-8\r\n" +
                              $"Content-Length: {content.Length}\r\nConnection: {(close ? "close" : "keep-alive")}\r\n\r\n";
                stream.Write(Encoding.ASCII.GetBytes(head));
                if (parts[0] != "HEAD") stream.Write(content);
                stream.Flush();
                if (close) return;
            }
        }

        static string StatusText(int status) =>
            status == 200 ? "OK" : status == 400 ? "Bad Request" : status == 404 ? "Not Found" : "Internal Server Error";

        static string ReadHttpLine(Stream stream)
        {
            var bytes = new List<byte>();
            for (int b; (b = stream.ReadByte()) != '\n';)
            {
                if (b < 0) return bytes.Count == 0 ? null : Encoding.ASCII.GetString(bytes.ToArray());
                bytes.Add((byte)b);
            }
            return Encoding.ASCII.GetString(bytes.ToArray()).TrimEnd('\r');
        }

        // The client's HttpClient always sends Content-Length; chunked bodies are not read.
        static byte[] ReadHttpBody(Stream stream, Dictionary<string, string> headers) =>
            headers.TryGetValue("Content-Length", out var length) ? ReadExactly(stream, int.Parse(length)) : new byte[0];

        static byte[] ReadExactly(Stream stream, int count)
        {
            var buffer = new byte[count];
            stream.ReadExactly(buffer, 0, count);
            return buffer;
        }

        (int status, string contentType, string body) Route(string method, string target, string body)
        {
            string path = WebUtility.UrlDecode(target.Split('?')[0]).TrimEnd('/');
            const string json = "application/json";
            if (method == "GET" && path.StartsWith("/api/", StringComparison.OrdinalIgnoreCase) && path.EndsWith(".asp", StringComparison.OrdinalIgnoreCase)) return WebBannerPage(path);
            if (path.StartsWith("/api/", StringComparison.OrdinalIgnoreCase))
            {
                string name = path.Substring(5);
                JObject request;
                try { request = string.IsNullOrWhiteSpace(body) ? new JObject() : JObject.Parse(body); }
                catch (JsonException)
                {
                    Record($"API {name} {body.Replace('\n', ' ')}");
                    return (400, json, JsonConvert.SerializeObject(Fail("The request body is not a JSON object.")));
                }
                Record($"API {name} {request.ToString(Formatting.None)}");
                if (!ApiMethods.TryGetValue(name, out var handler))
                    return (404, json, JsonConvert.SerializeObject(Fail("Unknown method")));
                try { return (200, json, JsonConvert.SerializeObject(handler(request))); }
                catch (Exception ex) { return (500, json, JsonConvert.SerializeObject(Fail(ex.Message))); }
            }
            if (path.StartsWith("/pages/", StringComparison.OrdinalIgnoreCase))
            {
                string name = path.Substring(7);
                Record($"PAGE {name}");
                if (pages.TryGetValue(name, out var text))
                    return (200, "text/html", $"<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>{WebUtility.HtmlEncode(name)}</title></head>\n" +
                                             $"<body><h1>{WebUtility.HtmlEncode(name)}</h1><p>{WebUtility.HtmlEncode(text)}</p></body></html>\n");
                return (404, "text/html", "<!DOCTYPE html>\n<html><head><title>Not found</title></head><body><h1>Not found</h1></body></html>\n");
            }
            if (path.StartsWith("/pay/", StringComparison.OrdinalIgnoreCase)) return PayPage(path.Substring(5));
            Record($"HTTP {method} {target}");
            return (404, json, JsonConvert.SerializeObject(Fail("Unknown method")));
        }
    }
}
