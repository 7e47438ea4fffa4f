// Stand-in for Unity's UnityEngine.WWW and the AssetBundle it hands back: a GET through the UnityWebRequest stand-in.
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, System.IDisposable
    {
        readonly string url;
        readonly UnityWebRequest request;
        public WWW(string url) { this.url = url; request = UnityWebRequest.Get(url); request.SendWebRequest(); }
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
        public override bool keepWaiting { get { return !request.isDone; } }
        public bool isDone { get { return request.isDone; } }
        public float progress { get { return request.downloadProgress; } }
        public string error { get { return request.error; } }
        public byte[] bytes { get { return request.downloadHandler.data; } }
        public AssetBundle assetBundle { get { return isDone && error == null ? new AssetBundle { name = url } : null; } }
        public void Dispose() { request.Dispose(); }
    }

    /// <summary>A downloaded bundle, known by its URL; it holds no assets.</summary>
    public class AssetBundle : Object { }
}
