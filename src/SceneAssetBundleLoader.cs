/*
 * Downloads a scene AssetBundle through Unity's cache and reveals a target object when the
 * download succeeds. Start loads the stored version number, VersionCheck raises it if the server
 * reports a higher one, and DownloadSceneAbHandler then downloads with that version. Update
 * mirrors download progress onto the slider, and OnDestroy disposes the request.
 */
using ZENNETO.StanderMobile.Utilites ;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using WelvaVan;

public class SceneAssetBundleLoader : MonoBehaviour
{
    string url = "https://cdn.example/ZENNETOClient/streamscene.ab";
    string versionUrl = "https://cdn.example/ZENNETOClient/version.txt";
    [Header("当前资源版本号")]
    [SerializeField]
    float localVersion=1;
    private WWW www;
    public GameObject mTargetObj;
    public Slider proBar;
    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.HasKey("Version"))
        {
            localVersion = PlayerPrefs.GetFloat("Version");
        }
        else
        {
            // On first launch version 1 is stored, so later runs compare against a persisted
            // value.
            PlayerPrefs.SetFloat("Version", 1);
            localVersion = 1;
        }
        StopAllCoroutines();
        StartCoroutine(VersionCheck());
    }

    IEnumerator VersionCheck()
    {
        UnityWebRequest req = UnityWebRequest.Get(versionUrl);
        yield return req.SendWebRequest();
        Debug.Log(req.downloadHandler.text);
        if (req.isHttpError || req.isNetworkError)
        {
            Debug.LogError("Ops 获取版本出错,使用本地版本:" + localVersion);
        }
        else
        {
            float version;
            // If parsing fails, version stays 0 and the local version is kept; the stored version
            // is only ever raised, never lowered.
            float.TryParse(req.downloadHandler.text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out version);   //读不出的版本按0，沿用本地版本
            Debug.Log("Ops 服务器版本:" + version);
            Debug.Log("Ops 本地版本:" + localVersion);
            if (version > localVersion)
            {
                //更新本地资源版本号
                localVersion = version;
                PlayerPrefs.SetFloat("Version", localVersion);
            }
        }
        StopAllCoroutines();
        StartCoroutine(DownloadSceneAbHandler());
    }

    IEnumerator DownloadSceneAbHandler()
    {
        Debug.Log("Ops 开始加载资源" + url);
        // The cache version is localVersion * 100 cast to int, so 1.25 gives 125; when this number
        // changes, the cached bundle is downloaded again instead of reused.
        www = WWW.LoadFromCacheOrDownload(url, (int)(localVersion * 100));
        yield return www;
        AssetBundle ab = www.assetBundle;

        // On error the progress bar stays visible and the target object stays hidden.
        if (string.IsNullOrEmpty(www.error))
        {
            Debug.Log("Ops 加载完成");
            proBar.gameObject.SetActive(false);
            mTargetObj.gameObject.SetActive(true);
        }
        else
        {
            Debug.LogError("Ops 加载失败" + www.error);
        }
    }

    private void Update()
    {
        if (www!=null)
        {
            proBar.value = www.progress;
        }
    }

    private void OnDestroy()
    {
        if (www!=null)
        {
            www.Dispose();
            www = null;
        }
    }
}
