using System.Collections.Generic;
using UniGif;
using UnityEngine;

/// <summary>
/// 已下载图片的内存缓存，按 url 取
/// </summary>
public static class ImageCacheManager
{
    private static Dictionary<string, Texture2D> images = new Dictionary<string, Texture2D>();

    public static Texture2D GetCacheImage(string url)
    {
        Texture2D tex;
        return url != null && images.TryGetValue(url, out tex) && tex != null ? tex : null;
    }

    public static void SaveCacheImage(string url, Texture2D tex)
    {
        if (url != null && tex != null)
            images[url] = tex;
    }

    /// <summary>
    /// 已解码的动图帧，按 url 取
    /// </summary>
    public static List<GifTexture> GetCacheUniGif(string url)
    {
        List<GifTexture> frames;
        return url != null && UniGifImage.decoded.TryGetValue(url, out frames) ? frames : null;
    }
}
