// Stand-in for Unity's web requests, WWW and the Android bridge (not Unity's code). Every http request goes to
// the server stand-in named by UnityWebRequest.serverAddress, its path and query kept; a URL without a scheme is http.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        // The setting: the server stand-in on this machine.
        public static string serverAddress = "http://127.0.0.1:5002";
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        readonly string url;
        readonly Dictionary<string, string> form;
        public DownloadHandler downloadHandler { get; private set; }
        public string error { get; private set; }

        UnityWebRequest(string url, DownloadHandler handler, Dictionary<string, string> form = null)
        {
            this.url = url;
            downloadHandler = handler;
            this.form = form;
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, new DownloadHandlerBuffer());
        public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields) => new UnityWebRequest(uri, new DownloadHandlerBuffer(), formFields);
        public static UnityWebRequest GetAssetBundle(string uri) => new UnityWebRequest(uri, new DownloadHandlerAssetBundle());

        internal static UnityWebRequest GetTexture(string uri) => new UnityWebRequest(uri, new DownloadHandlerTexture());

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // Unlike Unity, which starts the transfer and returns at once, this stub completes the
            // request, body and error included, before it returns the operation.
            downloadHandler.data = Fetch(url, out var failure, form);
            error = failure;
            downloadHandler.name = url;
            return new UnityWebRequestAsyncOperation();
        }

        // The response's body; an empty one when the request fails, as Unity's download handler has it, and the error.
        internal static byte[] Fetch(string url, out string error, Dictionary<string, string> form = null)
        {
            error = "Cannot connect to destination host";
            try
            {
                if (url.StartsWith("file://")) { error = null; return File.ReadAllBytes(url.Substring(7)); }
                if (Application.internetReachability == NetworkReachability.NotReachable) return new byte[0];
                var rest = url.Contains("://") ? url.Substring(url.IndexOf("://") + 3) : url;
                var slash = rest.IndexOf('/');
                var target = serverAddress.TrimEnd('/') + (slash < 0 ? "/" : rest.Substring(slash));
                var request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, target);
                if (form != null) request.Content = new FormUrlEncodedContent(form);
                using (var response = client.Send(request))
                {
                    error = response.IsSuccessStatusCode ? null : "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                    return response.IsSuccessStatusCode ? response.Content.ReadAsByteArrayAsync().Result : new byte[0];
                }
            }
            catch (Exception)
            {
                return new byte[0];
            }
        }

        /// <summary>
        /// Empty here, while Unity's Dispose releases the request's native resources.
        /// </summary>
        public void Dispose() { }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class DownloadHandler
    {
        internal string name;
        public byte[] data { get; internal set; }
        public string text => data == null ? null : Encoding.UTF8.GetString(data);
    }

    public class DownloadHandlerBuffer : DownloadHandler { }

    public class DownloadHandlerTexture : DownloadHandler
    {
        public Texture2D texture => data == null || data.Length == 0 ? null : Texture2D.FromBytes(data, name);
    }

    public class DownloadHandlerAssetBundle : DownloadHandler
    {
        AssetBundle bundle;
        public AssetBundle assetBundle => bundle ?? (data == null || data.Length == 0 ? null : bundle = AssetBundle.FromText(text, name));
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) => UnityWebRequest.GetTexture(uri);
    }
}

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly byte[] bytes;
        readonly string url;
        public string error { get; }

        public WWW(string url)
        {
            this.url = url;
            bytes = Networking.UnityWebRequest.Fetch(url, out var failure);
            error = failure;
        }

        /// <summary>
        /// Always false here, as the constructor has already fetched; Unity's WWW keeps waiting
        /// until the download is done.
        /// </summary>
        public override bool keepWaiting => false;

        // As Unity does, a picture that can't be read gives a small placeholder texture.
        public Texture2D texture => Texture2D.FromBytes(bytes, url) ?? new Texture2D(8, 8) { name = "?" };

        public void Dispose() { }
    }

    public class AndroidJavaObject
    {
        public static readonly List<string> calls = new List<string>();
        public static event Action<string> called;

        public void Call(string methodName, params object[] args)
        {
            // The call is only recorded and announced; unlike Unity, no Java method runs.
            var line = methodName + "(" + string.Join(", ", args) + ")";
            calls.Add(line);
            called?.Invoke(line);
        }

        /// <summary>
        /// Returns a new T whatever fieldName is, where Unity reads that static field of the Java
        /// class.
        /// </summary>
        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() => new T();
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}
