// Stand-in for the app's servers (not their code): the user and model server, the shop's make-up and upload
// services and the mall's list, as one small HTTP server on a loopback port, with the data in data/.
// Make-up does not find the lips: it moves every pixel of the picture half way toward the colour given.
// VIP is a paid membership: every user answers vip false; only a test's own call to SetVip changes that.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace Server
{
    public class FittingServer : IDisposable
    {
        static readonly string dataFolder = Path.Combine(AppContext.BaseDirectory, "ServerData");
        readonly HttpListener listener = new HttpListener();
        readonly JsonObject data = (JsonObject)JsonNode.Parse(System.IO.File.ReadAllText(Path.Combine(dataFolder, "data.json")));
        readonly Dictionary<string, byte[]> uploads = new Dictionary<string, byte[]>();
        readonly HashSet<string> members = new HashSet<string>();

        public string Address { get; }

        public FittingServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            listener.Prefixes.Add(Address);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        // For a test only: membership is bought, never granted by data, a route or the start.
        public void SetVip(string uid, bool vip)
        {
            lock (members) { if (vip) members.Add(uid); else members.Remove(uid); }
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                try
                {
                    lock (data) Answer(context);
                }
                catch (Exception e)
                {
                    Reply(context, 500, Encoding.UTF8.GetBytes(e.Message), "text/plain");
                }
            }
        }

        void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            var path = Uri.UnescapeDataString(request.Url.AbsolutePath);
            var parts = path.Trim('/').Split('/');
            var query = System.Web.HttpUtility.ParseQueryString(request.Url.Query);
            var form = request.HttpMethod == "POST"
                ? System.Web.HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd())
                : new System.Collections.Specialized.NameValueCollection();
            JsonNode json = null;

            if (path.StartsWith("/u3d/user/vip/"))
                json = new JsonObject { ["vip"] = members.Contains(parts[3]) };
            else if (path.StartsWith("/u3d/dressinginformation/find/"))
                json = Dressing(parts[3]).DeepClone();
            else if (path.StartsWith("/u3d/dressinginformation/save/"))
                json = Result(parts.Length == 5 && Known(parts[3]) && long.TryParse(parts[4], out var hid) && Set(Dressing(parts[3]), "hid", hid));
            else if (path.StartsWith("/u3d/dressinginformation/update/"))
                json = Result(parts.Length == 4 && Known(parts[3]) && !string.IsNullOrEmpty(query["url"]) && Set(Dressing(parts[3]), "modelpictures", query["url"]));
            else if (path == "/u3d/dressinginformation/keepyourfigure")
                json = Result(KeepFigure(query));
            else if (path.StartsWith("/u3d/commoditymodel/find2/"))
                json = Commodity(parts[3])?.DeepClone() ?? new JsonObject();
            else if (path == "/u3d/hairstyle/list")
                json = new JsonObject { ["hais"] = data["hairstyles"].DeepClone() };
            else if (path.StartsWith("/u3d/focusoncommodities/list2/"))
                json = new JsonObject { ["ret"] = Collection(parts[3]) };
            else if (path.StartsWith("/back/sztj/lst/"))
                json = data["mall"].DeepClone();
            else if (path == "/service/unity/chunse")
                json = MakeUp(form["url"], form["r"], form["g"], form["b"]);
            else if (path == "/service/unity/imageUpload2")
                json = Upload(form["base64"], form["userid"]);

            if (json != null) Reply(context, 200, Encoding.UTF8.GetBytes(json.ToJsonString()), "application/json");
            else
            {
                var bytes = File(path);
                Reply(context, bytes == null ? 404 : 200, bytes ?? new byte[0], "application/octet-stream");
            }
        }

        static JsonObject Result(bool result) => new JsonObject { ["result"] = result };

        static bool Set(JsonObject record, string field, JsonNode value)
        {
            record[field] = value;
            return true;
        }

        // Saves are for users that the fitting room has opened for (find registers them).
        bool Known(string uid) => data["users"][uid] != null;

        // A user's dressing information; a new user gets the default one.
        JsonObject Dressing(string uid)
        {
            var users = (JsonObject)data["users"];
            if (users[uid] == null)
            {
                var record = data["defaultUser"].DeepClone();
                record["uid"] = uid;
                users[uid] = record;
            }
            return (JsonObject)users[uid];
        }

        bool KeepFigure(System.Collections.Specialized.NameValueCollection query)
        {
            var fields = new[] { "height", "weight", "shoulderwidth", "cup", "thewaist", "hipline", "thigh", "leglength" };
            if (!Known(query["uid"] ?? "") || fields.Any(f => !float.TryParse(query[f], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out _)))
                return false;
            var record = Dressing(query["uid"]);
            foreach (var f in fields) record[f] = float.Parse(query[f], System.Globalization.CultureInfo.InvariantCulture);
            return true;
        }

        JsonNode Commodity(string cid) => data["commodities"].AsArray().FirstOrDefault(c => c["cid"].ToString() == cid);

        JsonArray Collection(string uid)
        {
            var list = new JsonArray();
            foreach (var item in (data["collections"][uid] ?? new JsonArray()).AsArray())
            {
                var copy = item.DeepClone();
                copy["commoditymodel"] = Commodity(item["cid"].ToString())?.DeepClone();
                list.Add(copy);
            }
            return list;
        }

        // The make-up service answers the picture at url, tinted half way toward (r, g, b), as base64.
        JsonObject MakeUp(string url, string r, string g, string b)
        {
            var bytes = url == null ? null : File(new Uri(url.Contains("://") ? url : "http://" + url).AbsolutePath);
            StbImageSharp.ImageResult image = null;
            try { image = StbImageSharp.ImageResult.FromMemory(bytes, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
            catch (Exception) { }
            if (image == null || !byte.TryParse(r, out var red) || !byte.TryParse(g, out var green) || !byte.TryParse(b, out var blue))
                return new JsonObject { ["code"] = "404", ["messgae"] = "no such picture", ["state"] = "fail" };
            var colour = new[] { red, green, blue };
            for (int i = 0; i < image.Data.Length; i++)
                if (i % 4 < 3) image.Data[i] = (byte)((image.Data[i] + colour[i % 4]) / 2);
            var stream = new MemoryStream();
            new StbImageWriteSharp.ImageWriter().WritePng(image.Data, image.Width, image.Height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
            return new JsonObject { ["code"] = "200", ["messgae"] = "", ["state"] = "success", ["imgurl"] = Convert.ToBase64String(stream.ToArray()) };
        }

        JsonObject Upload(string base64, string userid)
        {
            if (string.IsNullOrEmpty(base64) || string.IsNullOrEmpty(userid))
                return new JsonObject { ["code"] = "400", ["messgae"] = "base64 and userid wanted", ["state"] = "fail" };
            var path = "/uploads/" + userid + ".png";
            uploads[path] = Convert.FromBase64String(base64);
            return new JsonObject { ["code"] = "200", ["messgae"] = "", ["state"] = "success", ["imgurl"] = "203.0.113.10" + path };
        }

        byte[] File(string path)
        {
            if (uploads.TryGetValue(path, out var bytes)) return bytes;
            var file = Path.GetFullPath(Path.Combine(dataFolder, "files", path.TrimStart('/')));
            return file.StartsWith(Path.Combine(dataFolder, "files")) && System.IO.File.Exists(file) ? System.IO.File.ReadAllBytes(file) : null;
        }

        static void Reply(HttpListenerContext context, int status, byte[] body, string type)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = type;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        public void Dispose()
        {
            listener.Stop();
            listener.Close();
        }
    }
}
