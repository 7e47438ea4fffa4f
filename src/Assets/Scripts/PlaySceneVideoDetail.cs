/*
 * Drives the play scene's side panel, which shows either a detail panel or a serial or variety
 * panel for the current video. Start reads the stored detail from Global and hides the whole
 * object when the current item's vodType is "1". Otherwise it subscribes to APIHelper's detail
 * event and wires both toggles. Every detail, from Start or the callback, goes through
 * VideoDetailHandler, which writes it back to Global and picks the visible panel from Global's
 * isSerial and isVariety flags.
 */
using ZENNETO.StanderMobile.Utilites;
using SydeviaSDK.Network;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using WelvaVan;

public class PlaySceneVideoDetail : MonoBehaviour {
    public Toggle serialToggel;
    public TextMeshProUGUI serialToggelText;
    public Image JujiBGImage;

    public Toggle detailToggel;
    public TextMeshProUGUI detailToggelText;
    public Image detailBGImage;

    public GameObject detailPanel;
    public GameObject serialPanel;
    public GameObject varietyPanel;

    public VRVodDetailRespVo detail;
    private Texture2D shoucangUn;
    private Texture2D shoucanged;
    private Texture2D dianzanUn;
    private Texture2D dianzaned;
    void Awake() {
        shoucangUn = Resources.Load<Texture2D>("Images/shoucangUn");
        shoucanged = Resources.Load<Texture2D>("Images/shoucanged");
        dianzanUn = Resources.Load<Texture2D>("Images/dianzanUn");
        dianzaned = Resources.Load<Texture2D>("Images/dianzaned");
    }
    // Use this for initialization
    void Start () {
        detail = Singleton<Global>.Instance.PlaySceneCurrentVODDetail;

        // Returning here skips the subscription; OnDestroy still removes the handler, which does
        // nothing for a delegate that was never added.
        if (Singleton<Global>.Instance.PlaySceneCurrentVod.vodType == "1")
        {
            gameObject.SetActive(false);
            return;
        }
        Singleton<APIHelper>.Instance.detailCallbackEvent += VideoDetailCallback;
        detailToggel.onValueChanged.AddListener(DetailToggelClick);
        serialToggel.onValueChanged.AddListener(SerialToggelClick);
        // Applies the stored detail at once, so the panels are set before any callback arrives.
        VideoDetailHandler(detail);
    }
    private void VideoDetailCallback(bool success, string message, object data, HttpHelperRequest request, HttpHelperResponse response)
    {
        Debug.Log("内容详情页接口"+ success + " " + message + "  ");
        try
        {
            // A null data casts to null and is still stored; data of another type makes the cast
            // throw, and the catch leaves the panels as they were.
            VideoDetailHandler((VRVodDetailRespVo)data);
        }
        catch
        {

        }
       
    }
    private void VideoDetailHandler(VRVodDetailRespVo vodDetail)
    {
        // Written back so other readers of PlaySceneCurrentVODDetail see the latest response.
        Singleton<Global>.Instance.PlaySceneCurrentVODDetail = vodDetail;
        detail = vodDetail;
        
        if (Singleton<Global>.Instance.isSerial)
        {
            Debug.Log("  是剧集");
            detailToggel.transform.parent.gameObject.SetActive(true);
            // The listener is added in Start before this runs, so if isOn actually changes,
            // SerialToggelClick fires and recolours both tabs.
            serialToggel.isOn = true;
            serialToggel.gameObject.SetActive(true);
            // The selected toggle becomes Untagged and the other gets trackedableUIObjects, as in
            // the click handlers.
            serialToggel.tag = "Untagged";
            detailPanel.SetActive(false);
            if (Singleton<Global>.Instance.isVariety)
            {
                serialPanel.SetActive(false);
                varietyPanel.SetActive(true);
            }
            else
            {
                serialPanel.SetActive(true);
                varietyPanel.SetActive(false);
            }
        }
        else
        {
            Debug.Log("  不是剧集");
            // Hiding the toggles' parent leaves the detail panel as the only view for non-serial
            // items.
            detailToggel.transform.parent.gameObject.SetActive(false);
            detailPanel.SetActive(true);
            serialPanel.SetActive(false);
            varietyPanel.SetActive(false);
        }
    }
    private void OnlikeButtonClick()
    {
        
    }
    private void DetailToggelClick(bool bol)
    {
        detailPanel.SetActive(true);
        detailToggel.tag = "Untagged";
        // Orange (224,139,12) marks the selected tab and white the other; with bol true the detail
        // text is orange, and the serial text below gets the opposite.
        detailToggelText.color = bol ? new Color32(224, 139, 12, 255) :new Color32(255, 255, 255, 255);
        detailBGImage.color = new Color32(36, 36, 36, 255);
        serialPanel.SetActive(false);
        serialToggel.tag = "trackedableUIObjects";
        serialToggelText.color = bol ? new Color32(255, 255, 255, 255) : new Color32(224, 139, 12, 255);
        JujiBGImage.color = new Color32(83, 83, 83, 163);
        varietyPanel.SetActive(false);

        // On the HVR model the scroll contents are reset: the description content to y 0, and the
        // name content to x 0 and z 0.
        if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.HVR)
        {
            Transform detailContentManager = detailPanel.transform.Find("ScrollView_Detail");

            if (detailContentManager != null)
            {
                Transform TxtContent = detailContentManager.Find("TxtDesc").Find("Content");
                if (TxtContent != null)
                {
                    TxtContent.localPosition = new Vector3(TxtContent.localPosition.x, 0, TxtContent.localPosition.z);
                }
            }

            Transform SidePlayContentManager = detailPanel.transform.Find("Scroll View");
            if (detailContentManager != null)
            {
                Transform nameContent = detailContentManager.Find("VideoName");
                if (nameContent != null)
                {
                    Transform Content = nameContent.Find("Content");
                    if (Content != null)
                    {
                        Content.localPosition = new Vector3(0, Content.localPosition.y, 0);
                    }
                }
            }
        }
    }

    private void SerialToggelClick(bool bol)
    {
        detailPanel.SetActive(false);
        detailToggel.tag = "trackedableUIObjects";
        detailToggelText.color = bol ? new Color32(255, 255, 255, 255) : new Color32(224, 139, 12, 255);
        JujiBGImage.color = new Color32(36, 36, 36, 255);
        detailBGImage.color = new Color32(83, 83, 83, 163);
        // For variety items only the panels switch; the serial toggle's tag and text colour are
        // left unchanged.
        if(Singleton<Global>.Instance.isVariety)
        {
            varietyPanel.SetActive(true);
            serialPanel.SetActive(false);
        }
        else
        {
            varietyPanel.SetActive(false);
            serialPanel.SetActive(true);
            serialToggel.tag = "Untagged";
            serialToggelText.color = bol ? new Color32(224, 139, 12, 255) : new Color32(255, 255, 255, 255);
        }
    }

    private void OnDestroy()
    {
        Singleton<APIHelper>.Instance.detailCallbackEvent -= VideoDetailCallback;
    }
}
