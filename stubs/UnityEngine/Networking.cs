// Stand-in for UnityEngine.Networking.UnityWebRequest: real HTTP GETs (and file:// reads); the
// request completes when its operation is first waited on.
using System;
using StandIn;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
        public string text => data == null ? null : System.Text.Encoding.UTF8.GetString(data);
    }

    public class DownloadHandlerTexture : DownloadHandler
    {
        public DownloadHandlerTexture() { }
        public DownloadHandlerTexture(bool readable) { }
        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                if (data != null) t.LoadImage(data);
                return t;
            }
        }
        public static Texture2D GetContent(UnityWebRequest www) => (www.downloadHandler as DownloadHandlerTexture)?.texture;
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequest request;
        public UnityWebRequest webRequest => request;
        /// <summary>
        /// Reading isDone here runs the whole request at once and always gives true. In Unity,
        /// SendWebRequest starts the request and isDone stays false until it finishes.
        /// </summary>
        public override bool isDone { get { request.Complete(); return true; } }
    }

    public class UnityWebRequest : IDisposable
    {
        public string url { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }
        public long responseCode { get; private set; }
        public bool isDone { get; private set; }

        public UnityWebRequest(string url) { this.url = url; }
        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri) { downloadHandler = new DownloadHandler() };

        public UnityWebRequestAsyncOperation SendWebRequest() => new UnityWebRequestAsyncOperation { request = this };

        internal void Complete()
        {
            if (isDone) return;
            isDone = true;
            if (downloadHandler == null) downloadHandler = new DownloadHandler();
            try
            {
                downloadHandler.data = Web.Fetch(url);
                responseCode = 200;
            }
            catch (System.Net.Http.HttpRequestException e) when (e.StatusCode.HasValue)
            {
                isHttpError = true; responseCode = (long)e.StatusCode.Value; error = e.Message;
            }
            catch (Exception e)
            {
                isNetworkError = true; error = "Cannot connect to destination host (" + e.Message + ")";
            }
        }
        public void Dispose() { }
    }
}
