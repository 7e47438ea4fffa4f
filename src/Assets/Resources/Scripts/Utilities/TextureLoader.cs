/*
 * Loads a picture from a URL into an attached Image or RawImage, with a separate path for GIF
 * animations. Download stores the URL and callbacks, stops running coroutines and GIF playback,
 * and then branches on the URL's ending. Still images are first looked up in ImageCacheManager. On
 * a cache miss they are fetched with UnityWebRequest, copied into a new Texture2D, shown, reported
 * through the complete callback and cached. GIFs are played by the UniGifImage on the same object,
 * either from cached frames or from downloaded bytes, with a placeholder texture shown on failure.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZENNETO.StanderMobile.Utilites;
using System.IO;
using System;
using UnityEngine.Networking;
using UnityEngine.Events;
using UniGif;

/// <summary>
/// Receives the current request progress of the running download.
/// </summary>
public delegate void TextureLoaderProgressCallback(TextureLoader _loader, float _progress);
/// <summary>
/// Reports whether loading succeeded; the texture is null on failure.
/// </summary>
public delegate void TextureLoaderCompleteCallback(TextureLoader _loader, bool _isSucceed, Texture2D _texture);

public class TextureLoader : MonoBehaviour
{

    public string _url;
    /// <summary>
    /// Only the GIF path waits for this delay, in real-time seconds, before downloading.
    /// </summary>
    public float _delay;
    /// <summary>
    /// Last polled progress value, serialized so it can be seen in the inspector.
    /// </summary>
    [SerializeField] private float _progress;

    /// <summary>
    /// Download assigns these events with =, which replaces every handler that was added earlier
    /// with +=.
    /// </summary>
    public event TextureLoaderCompleteCallback _completecallback;
    public event TextureLoaderProgressCallback _progresscallback;

    public Image img;
    public RawImage rawImg;

    private UnityWebRequest wr;
    private DownloadHandlerTexture downloadTexture;

    public void Download(string url, float delay = 0f, TextureLoaderCompleteCallback completeCallback = null, TextureLoaderProgressCallback progressCallback = null)
    {
        _url = url;
        _delay = delay;
        _completecallback = completeCallback;
        _progresscallback = progressCallback;

        // Cancels any earlier download, so a slower request for a previous URL cannot overwrite
        // the new picture.
        StopAllCoroutines();

        StopGif(rawImg);

        // The check is case-sensitive. For example, "a.gif" takes the GIF path, while "a.GIF" goes
        // through the still-image download.
        if (url.EndsWith("gif"))
        {
            DownLoadGifThread();
            return;
        }
        DownLoadTextureThread();
    }

    /// <summary>
    /// Falls back to the Images/notfound resource when dt is null, and builds the sprite over the
    /// whole texture with a centred pivot.
    /// </summary>
    public void SetDefaultPic(Texture2D dt = null)
    {
        if (rawImg != null)
        {
            rawImg.texture = dt == null ? Resources.Load<Texture2D>("Images/notfound") : dt;
        }
        if (img != null)
        {
            Texture2D tex = dt != null ? dt : Resources.Load<Texture2D>("Images/notfound");
            img.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.one * 0.5f);
        }
    }

    #region -----------工具方法-----------

    /// <summary>
    /// 下载并加载模式贴图
    /// </summary>
    private void DownLoadTextureThread()
    {
        StartCoroutine(_downloading(_url, _delay, _completecallback, _progresscallback));
    }

    /// <summary>
    /// 常规贴图下载
    /// </summary>
    private IEnumerator _downloading(string url, float delay, TextureLoaderCompleteCallback completeHandler = null, TextureLoaderProgressCallback progressCallback = null)
    {
        // Only when neither target was assigned does the method look for both components on this
        // GameObject.
        if (img == null && rawImg == null)
        {
            img = GetComponent<Image>();
            rawImg = GetComponent<RawImage>();
        }
        // StartCoroutine runs the coroutine up to its first yield immediately. On a cache hit,
        // both targets are filled and the callback fires before Download returns.
        Texture2D cache = ImageCacheManager.GetCacheImage(url);
        if (cache != null)
        {
            if (img != null)
            {
                img.sprite = Sprite.Create(cache, new Rect(0, 0, cache.width, cache.height), Vector2.one * 0.5f);
            }
            if (rawImg != null)
            {
                rawImg.texture = cache;
            }
            if (completeHandler != null)
            {
                completeHandler(this, true, cache);
            }
            yield break;
        }
        wr = new UnityWebRequest(url);
        // Passing true keeps the downloaded texture readable, which the EncodeToJPG and
        // EncodeToPNG calls below require.
        downloadTexture = new DownloadHandlerTexture(true);

        wr.downloadHandler = downloadTexture;
        yield return wr.SendWebRequest();
        while (!wr.isDone)
        {
            if (progressCallback != null)
            {
                progressCallback(this, wr.downloadProgress);
            }
            _progress = wr.downloadProgress;
            yield return 1;
        }
        if (string.IsNullOrEmpty(wr.error))
        {
            Texture2D tex = null;
            // RawImage takes priority, and the Image is filled only when there is no RawImage. The
            // copy format depends on the lowercased URL: if it contains "jpg" or "jpeg" anywhere
            // it is encoded as JPG, otherwise as PNG. For example, ".../p.jpeg?x=1" uses JPG and
            // ".../p.webp" uses PNG.
            if (rawImg != null)
            {
                tex = new Texture2D(downloadTexture.texture.width, downloadTexture.texture.height);
                if (UrlContains(url.ToLower(), "jpg", StringComparison.OrdinalIgnoreCase) || UrlContains(url.ToLower(), "jpeg", StringComparison.OrdinalIgnoreCase))
                {
                    ImageConversion.LoadImage(tex, downloadTexture.texture.EncodeToJPG());
                }
                else
                {
                    ImageConversion.LoadImage(tex, downloadTexture.texture.EncodeToPNG());
                }
                rawImg.texture = tex;
            }
            else if (img != null)
            {
                tex = new Texture2D(downloadTexture.texture.width, downloadTexture.texture.height);
                if (UrlContains(url.ToLower(), "jpg", StringComparison.OrdinalIgnoreCase) || UrlContains(url.ToLower(), "jpeg", StringComparison.OrdinalIgnoreCase))
                {
                    ImageConversion.LoadImage(tex, downloadTexture.texture.EncodeToJPG());
                }
                else
                {
                    ImageConversion.LoadImage(tex, downloadTexture.texture.EncodeToPNG());
                }
                img.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.one * 0.5f);
            }
            // The caller is notified before the texture is saved to the cache under _url, which
            // equals url when the download was started through Download.
            if (completeHandler != null)
            {

                completeHandler(this, true, tex);
            }
            //缓存数据
            ImageCacheManager.SaveCacheImage(_url, tex);
        }
        else
        {
            // On failure only the RawImage gets the ResourcesManager placeholder; an Image keeps
            // whatever it showed before.
            if (rawImg != null)
            {
                rawImg.texture = Singleton<ResourcesManager>.Instance.notfound;
            }
            Debug.Log("download error" + wr.error);
            if (completeHandler != null)
            {
                completeHandler(this, false, null);
            }
        }
        // The request and its download handler are released after both the success and the failure
        // branch.
        wr.Abort();
        wr.disposeDownloadHandlerOnDispose = true;
        wr.Dispose();
    }


    #region ------------------------GIF动图------------------------

    /// <summary>
    /// 开始下载gif动图数据
    /// </summary>
    private void DownLoadGifThread()
    {
        StartCoroutine(_downloadingGif(_url, _delay, _completecallback, _progresscallback));
    }

    /// <summary>
    /// gif动画文件下载
    /// </summary>
    private IEnumerator _downloadingGif(string url, float delay, TextureLoaderCompleteCallback completeHandler = null, TextureLoaderProgressCallback progressCallback = null)
    {
        Debug.Log("GIF 开始下载 " + url);
        // The GIF path uses only the RawImage, and it reports progress but never invokes the
        // complete callback.
        if (rawImg == null)
        {
            rawImg = GetComponent<RawImage>();
        }
        // Cached frames are replayed through UniGifImage without any network request.
        List<GifTexture> list = ImageCacheManager.GetCacheUniGif(url);
        if (list != null)
        {
            if (rawImg != null)
            {
                DownLoadGifCache(rawImg, url, list);

            }
            yield break;
        }

        // Real-time wait, so it is unaffected by Time.timeScale.
        yield return new WaitForSecondsRealtime(delay);
        // The WWW request is polled once per frame, and progress is reported on each frame until
        // it finishes.
        WWW www = new WWW(url);
        while (!www.isDone)
        {
            if (progressCallback != null)
            {
                progressCallback(this, www.progress);
            }
            _progress = www.progress;
            yield return 1;
        }
        Debug.Log("GIF 下载结束" + www.error);
        if (www.isDone && string.IsNullOrEmpty(www.error))
        {
            if (rawImg != null)
            {
                // The RawImage's object must carry a UniGifImage, because GetComponent's result is
                // used directly.
                transform.GetComponent<UniGifImage>().SetGifFromBytes(url, www.bytes, true);
            }
            Debug.Log("GIF download complete");
        }
        else
        {
            if (rawImg != null)
            {
                rawImg.texture = Singleton<ResourcesManager>.Instance.notfound;
            }
            Debug.Log("GIF download error" + www.error);

        }

    }

    private void DownLoadGifCache(RawImage rimage, string url, List<GifTexture> gifTextureList)
    {
        rimage.transform.GetComponent<UniGifImage>().SetGifFromCache(rimage, url, gifTextureList, true);
    }

    /// <summary>
    /// 停止上一节目动图播放
    /// </summary>
    private void StopGif(RawImage rawImg)
    {
        // Resets the RawImage to the placeholder and halts the UniGifImage's playback. This
        // requires a UniGifImage on the same object whenever rawImg is set.
        if (rawImg != null)
        {
            rawImg.texture = Singleton<ResourcesManager>.Instance.notfound;
            var unigif = rawImg.transform.GetComponent<UniGifImage>();
            unigif.StopIEnumerator();
            unigif.nowStateStop();
        }

    }

    /// <summary>
    /// Expects a TextAsset at the given Resources path and hands its raw bytes to LoadLocalGif.
    /// </summary>
    public void LoadResourcesGif(string gifName, string path)
    {
        LoadLocalGif(gifName, Resources.Load<TextAsset>(path).bytes);
    }

    /// <summary>
    /// Does nothing without a RawImage or without bytes. Otherwise it cancels downloads first, so a
    /// request that finishes later cannot replace the local GIF.
    /// </summary>
    public void LoadLocalGif(string gifName, byte[] bytes)
    {
        if (rawImg != null && bytes != null)
        {
            StopAllCoroutines();
            StopGif(rawImg);
            Debug.LogError("加载本地GIF动画");
            transform.GetComponent<UniGifImage>().SetGifFromBytes(gifName, bytes, true);
        }
    }
    #endregion
    #endregion




    /// <summary>
    /// Disabling cancels any download in progress, and no callback fires for it.
    /// </summary>
    private void OnDisable()
    {
        StopAllCoroutines();
    }
    /// <summary>
    /// Removes every subscriber from both events, one by one, from each invocation list.
    /// </summary>
    private void OnDestroy()
    {
        if (_completecallback != null)
        {
            foreach (TextureLoaderCompleteCallback item in _completecallback.GetInvocationList())
            {
                _completecallback -= item;
            }
        }
        if (_progresscallback != null)
        {
            foreach (TextureLoaderProgressCallback item in _progresscallback.GetInvocationList())
            {
                _progresscallback -= item;
            }
        }


    }


    /// <summary>
    /// Ordinal, case-insensitive substring test; for example, "a/b.JPG" with "jpg" returns true.
    /// </summary>
    public bool UrlContains(string source, string toCheck, StringComparison comp)
    {
        return source.IndexOf(toCheck, comp) >= 0;
    }
}
