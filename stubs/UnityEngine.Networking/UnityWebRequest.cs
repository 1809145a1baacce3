// Stand-in for the Unity engine: UnityEngine.Networking.UnityWebRequest and WWW; real HTTP, but only to loopback
// addresses: any other host fails at once with a connection error (these machines have no network).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] bytes = new byte[0];
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
    }

    public class UnityWebRequest
    {
        /// <summary>
        /// Requests time out after 20 seconds here, whereas Unity's UnityWebRequest has no timeout
        /// unless its timeout property is set.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        volatile bool done;
        byte[] body;
        public string url, method = "GET";
        public DownloadHandler downloadHandler = new DownloadHandler();
        public string error { get; private set; }
        public long responseCode { get; private set; } = -1;
        public bool isError { get; private set; }

        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public static UnityWebRequest Put(string uri, string bodyData) { return new UnityWebRequest(uri, "PUT") { body = Encoding.UTF8.GetBytes(bodyData) }; }

        public void SetRequestHeader(string name, string value) { headers[name] = value; }
        /// <summary>
        /// Dispose releases nothing in this stub, while Unity frees the request's native resources.
        /// </summary>
        public void Dispose() { }

        public AsyncOperation Send()
        {
            var op = new AsyncOperation();
            op.done = () => done;
            Task task = Transfer();
            lock (EngineLoop.pendingIO) EngineLoop.pendingIO.Add(task);
            return op;
        }
        internal bool isDone { get { return done; } }

        static bool IsLoopback(string url)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) return false;
            IPAddress ip;
            return uri.IsLoopback || (IPAddress.TryParse(uri.Host.Trim('[', ']'), out ip) && IPAddress.IsLoopback(ip));
        }

        async Task Transfer()
        {
            try
            {
                if (!IsLoopback(url)) { Fail("Cannot connect to destination host"); return; }
                var message = new HttpRequestMessage(new HttpMethod(method), url);
                if (body != null) message.Content = new ByteArrayContent(body);
                foreach (var h in headers)
                    if (!message.Headers.TryAddWithoutValidation(h.Key, h.Value) && message.Content != null)
                    {
                        message.Content.Headers.Remove(h.Key);
                        message.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                using (HttpResponseMessage response = await client.SendAsync(message).ConfigureAwait(false))
                {
                    downloadHandler.bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    responseCode = (long)response.StatusCode;
                    if (responseCode >= 400) error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e) { Fail("Cannot connect to destination host (" + e.GetBaseException().Message + ")"); }
            finally { done = true; }
        }
        void Fail(string message) { error = message; isError = true; responseCode = 0; }
    }
}

namespace UnityEngine
{
    /// <summary>The older web API: a GET, yielded on until done.</summary>
    public class WWW : CustomYieldInstruction
    {
        readonly Networking.UnityWebRequest request;
        public WWW(string url)
        {
            request = new Networking.UnityWebRequest(url, "GET");
            request.Send();
        }
        public override bool keepWaiting { get { return !request.isDone; } }
        public string error { get { return request.isDone ? request.error : null; } }
        public string text { get { return request.isDone ? request.downloadHandler.text : ""; } }
    }
}
