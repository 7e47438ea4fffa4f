/*
 * Shows one variety episode entry with its date, name and poster, and starts its playback when
 * clicked. InitData stores the entry and fills the texts, and loads the poster only while the
 * object is active. LoadPoster downloads the picture or sets a default, then schedules CheckPoster
 * two seconds later; if the image is still the "Images/notfound" texture, the picture is
 * downloaded again once. A click stores the entry in Global and picks the 2D player or the VR
 * serial player.
 */
using UnityEngine;
using ZENNETO.StanderMobile.Utilites;
using LitJson;
using SydeviaSDK.Network;
using TMPro;
using WelvaVan;
using UnityEngine.UI;

public class VarietyVideoThumbItem : MonoBehaviour {
    public GameObject AnimationGRP;

    public TextMeshProUGUI timeTxt;

    public TextMeshProUGUI titleTxt;
    public TextureLoader loader;

    
    public Button btnPlay; //点击 跳转目标播放器

    

    /// <summary>
    /// var item Current Data
    /// </summary>
    public SitcomsList Data { get; private set; }

    /// <summary>
    /// current item current varity index
    /// </summary>
    public int CurrentVarietyIndex { get; private set; }

    public int currentCarietyIndex;

    private void Awake()
    {
        // Falls back to a Button on the same object; the click listener is added once here.
        if (!btnPlay)
        {
            btnPlay = transform.GetComponent<Button>();
        }
        btnPlay.onClick.AddListener(OnClick2PlayHandler);
    }

    public void InitData(SitcomsList data)
    {
        this.Data = data;

        timeTxt.text = data.vodDate;
        titleTxt.text = data.vodName;

        // When inactive, no poster is requested by this call.
        if (gameObject.activeInHierarchy)
        {
            LoadPoster();
        }
        
    }

    void LoadPoster()
    {
        if (!loader)
        {
            return;
        }

        if (!string.IsNullOrEmpty(this.Data.picUrl))
        {
            loader.Download(this.Data.picUrl, 0f, null, null);
        }
        else
        {
            loader.SetDefaultPic(null);
        }


        // Only one check is scheduled, and ReloadPic does not schedule another, so there is at
        // most one retry per load.
        Invoke("CheckPoster", 2f);
        
    }


    void CheckPoster()
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        // Compares references with the loaded resource texture, which tells whether the loader
        // fell back to its not-found image.
        if(loader.rawImg.texture == Resources.Load<Texture2D>("Images/notfound"))
        {
            Debug.LogError("Lee ————————> 检测 加载图片 失败: " + Data.picUrl);
            ReloadPic();
        }
    }

    void ReloadPic()
    {
        if (!string.IsNullOrEmpty(this.Data.picUrl))
        {
            Debug.LogError("Lee ————————> 重新 加载图片: " + Data.picUrl);
            loader.Download(this.Data.picUrl, 0f, null, null);
        }
    }

    public void StartAnim()
    {
        AnimationGRP.SetActive(true);
        // Orange highlight for the active item; StopAnim restores white.
        timeTxt.color = new Color32(255, 164, 0, 255);
        titleTxt.color = new Color32(255, 164, 0, 255);
    }

    public void StopAnim()
    {
        AnimationGRP.SetActive(false);
        timeTxt.color = new Color32(255, 255, 255, 255);
        titleTxt.color = new Color32(255, 255, 255, 255);
    }

    void OnClick2PlayHandler()
    {
        Debug.Log("Lee ——————> 点击 播放综艺节目：" + Data.vodName);
		    // Stored before branching so that both playback paths can read it.
		    Singleton<Global>.Instance.NextSitcomsList = Data;
        // Example: not VR in "PlaySceneIMAX" takes the 2D path; not VR in "PlayScene360" falls
        // through to the VR player; in VR mode every scene uses the VR player.
        if (!Singleton<Global>.Instance.isVR)
        {   //2D 播放
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Contains("IMAX"))
            {
                Debug.Log("Lee ——————> 点击 2D");
                VideoSerial2DManager.Instance.GetPlayUrlVariety(this.Data);
                return;
            }
        }

        Debug.Log("Lee ——————> 点击 VR");
        VideoSerialManager.VarietyPlay.Invoke(this.Data);

      

    }
}
