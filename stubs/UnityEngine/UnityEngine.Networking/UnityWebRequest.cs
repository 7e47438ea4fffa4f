// Stand-in for Unity's UnityEngine.Networking: UnityWebRequest, its async operation and handlers. Real HTTP over one
// shared HttpClient (the system's trusted certificates); the result lands at the start of the frame after it arrives.
// With the device's network off, a request fails as it does with no connection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseCookies = false }) { Timeout = TimeSpan.FromSeconds(20) };
        readonly string url, method;
        readonly UploadHandler upload;
        readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        Dictionary<string, string> responseHeaders;
        UnityWebRequestAsyncOperation op;

        public UnityWebRequest(string url) : this(url, "GET", null, null) { }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url; this.method = method; this.downloadHandler = downloadHandler; upload = uploadHandler;
        }
        public static UnityWebRequest Get(string url) { return new UnityWebRequest(url, "GET", new DownloadHandlerBuffer(), null); }

        public DownloadHandler downloadHandler { get; set; }
        public bool disposeDownloadHandlerOnDispose { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return op != null && op.isDone; } }
        public bool isNetworkError { get { return error != null && responseCode == 0; } }
        public bool isHttpError { get { return responseCode >= 400; } }
        public float downloadProgress { get { return isDone ? 1f : 0f; } }
        public void SetRequestHeader(string name, string value) { headers.Add(new KeyValuePair<string, string>(name, value)); }
        public Dictionary<string, string> GetResponseHeaders() { return responseHeaders; }
        public void Abort() { cancel.Cancel(); }
        public void Dispose() { Abort(); }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            op = new UnityWebRequestAsyncOperation();
            Host.InFlight(1);
            Host.Track(Send());
            return op;
        }
        async Task Send()
        {
            var arrived = Host.arrived;   // a result from before Host.Reset lands nowhere
            long code = 0; string err = null; byte[] data = null;
            var heads = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            try
            {
                if (Application.internetReachability == NetworkReachability.NotReachable) throw new HttpRequestException("no network");
                var msg = new HttpRequestMessage(new HttpMethod(method), url);
                if (upload != null) msg.Content = new ByteArrayContent(upload.data);
                foreach (var h in headers)
                    if (!msg.Headers.TryAddWithoutValidation(h.Key, h.Value)) msg.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
                using (HttpResponseMessage res = await client.SendAsync(msg, cancel.Token))
                {
                    code = (long)res.StatusCode;
                    foreach (var h in res.Headers.Concat(res.Content.Headers)) heads[h.Key] = string.Join(", ", h.Value);
                    data = await res.Content.ReadAsByteArrayAsync(cancel.Token);
                    if (code >= 400) err = "HTTP/1.1 " + code + " " + res.ReasonPhrase;
                }
            }
            catch (OperationCanceledException) { err = cancel.IsCancellationRequested ? "Request aborted" : "Request timeout"; }
            catch (Exception e) { err = e is HttpRequestException ? "Cannot connect to destination host" : e.Message; }
            arrived.Enqueue(() =>
            {
                responseCode = code; error = err; responseHeaders = heads;
                if (downloadHandler != null) downloadHandler.data = data;
                Host.InFlight(-1);
                op.Finish();
            });
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
        public string text { get { return data == null ? "" : Encoding.UTF8.GetString(data); } }
    }
    public sealed class DownloadHandlerBuffer : DownloadHandler { }
    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        Texture2D tex;
        public DownloadHandlerTexture(bool readable) { }
        public Texture2D texture { get { if (tex == null && data != null) { tex = new Texture2D(2, 2); tex.LoadImage(data); } return tex; } }
    }

    public class UploadHandler { internal byte[] data; }
    public sealed class UploadHandlerRaw : UploadHandler { public UploadHandlerRaw(byte[] data) { this.data = data; } }

    public class CertificateHandler
    {
        protected virtual bool ValidateCertificate(byte[] certificateData) { return false; }
    }
}
