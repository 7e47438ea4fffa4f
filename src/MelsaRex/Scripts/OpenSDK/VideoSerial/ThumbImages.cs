using System;
using SydeviaSDK.Network;
using UnityEngine;
using ZENNETO.StanderMobile.Utilites;

namespace Grit.Core
{
    /// <summary>
    /// 缩略图：先取缓存，没有再下载
    /// </summary>
    public static class ThumbImages
    {
        public static void GetImg(string url, Action<Texture, string> onLoaded)
        {
            if (string.IsNullOrEmpty(url))
                return;
            Texture2D cache = ImageCacheManager.GetCacheImage(url);
            if (cache != null)
            {
                onLoaded(cache, url);
                return;
            }
            Singleton<HttpHelper>.Instance.DownLoadTexture2D(url, tex =>
            {
                ImageCacheManager.SaveCacheImage(url, tex);
                onLoaded(tex, url);
            }, 0f, true);
        }
    }
}
