using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;
using ZENNETO.StanderMobile.Utilites;

namespace SydeviaSDK.Network
{
    /// <summary>
    /// 网络请求：用 UnityWebRequest 在协程里发送，完成后回调 (状态码, 请求, 响应)
    /// </summary>
    public class HttpHelper : Singleton<HttpHelper>
    {
        /// <summary>
        /// POST 一个 JSON 体
        /// </summary>
        public void Post(string url, Action<long, HttpHelperRequest, HttpHelperResponse> callback, JsonData jsonData = null)
        {
            PostRaw(url, callback, jsonData);
        }

        /// <summary>
        /// POST 一个 JSON 体，headers 的每个键值作为请求头 (EpgSession, Cookie, Location ...)
        /// </summary>
        public void PostRaw(string url, Action<long, HttpHelperRequest, HttpHelperResponse> callback, JsonData jsonData, JsonData headers = null)
        {
            UploadHandler body = jsonData == null ? null : new UploadHandlerRaw(Encoding.UTF8.GetBytes(jsonData.ToJson()));
            UnityWebRequest www = new UnityWebRequest(url, "POST", new DownloadHandlerBuffer(), body);
            www.SetRequestHeader("Content-Type", "application/json");
            if (headers != null)
            {
                foreach (string key in headers.Keys)
                {
                    www.SetRequestHeader(key, headers[key].ToString());
                }
            }
            StartCoroutine(Send(www, callback));
        }

        private IEnumerator Send(UnityWebRequest www, Action<long, HttpHelperRequest, HttpHelperResponse> callback)
        {
            yield return www.SendWebRequest();
            HttpHelperResponse response = new HttpHelperResponse
            {
                text = www.downloadHandler.text,
                headers = www.GetResponseHeaders(),
                message = www.error ?? ""
            };
            long code = www.responseCode;
            www.Dispose();
            callback?.Invoke(code, new HttpHelperRequest(), response);
        }

        /// <summary>
        /// 下载图片，delay 秒后开始；失败时回调 null
        /// </summary>
        public void DownLoadTexture2D(string url, Action<Texture2D> callback, float delay, bool readable)
        {
            StartCoroutine(DownLoad(url, callback, delay, readable));
        }

        private IEnumerator DownLoad(string url, Action<Texture2D> callback, float delay, bool readable)
        {
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }
            DownloadHandlerTexture handler = new DownloadHandlerTexture(readable);
            UnityWebRequest www = new UnityWebRequest(url, "GET", handler, null);
            yield return www.SendWebRequest();
            Texture2D texture = string.IsNullOrEmpty(www.error) ? handler.texture : null;
            www.Dispose();
            callback?.Invoke(texture);
        }
    }

    public class HttpHelperRequest
    {
    }

    public class HttpHelperResponse
    {
        public string text;
        public Dictionary<string, string> headers;
        public string message;
    }
}
