/*
 * Drives the update dialog. InitUpdatePanel shows the "version found" view and picks which buttons
 * appear for the given mode. The update button switches to the progress view and starts the update
 * through UpdateFileUpdateManager, whose message and progress events then fill the text and
 * slider. The ignore and cancel buttons first notify that manager and then ask AboutManager to
 * close the matching UI. The handlers subscribed in Start are removed in OnDestroy, so the
 * singleton's events stop calling into a destroyed panel.
 */
using ZENNETO.StanderMobile.Utilites;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UpdatePanelManager : MonoBehaviour
{
    public GameObject versionFoundedUI;
    public TextMeshProUGUI textInfo;
    public Button updateBtn;
    public Button IgnoreUpdataBtn;

    public GameObject updateUI;
    public TextMeshProUGUI textShowMsg;
    public Slider downloadProgress;
    public TextMeshProUGUI textProgress;
    public Button cancelUpdataBtn;

    public Button tipsBtn;
    public TextMeshProUGUI updateXinXi;

    public System.Action CloseUpdatePanelEvent;


    void Awake()
    {
    }
    // Start is called before the first frame update
    void Start()
    {
        // These subscriptions are paired with the removals in OnDestroy, so any handler added here
        // must also be removed there.
        UpdateFileUpdateManager.Instance.UpdataMsgEvent += UpdataMsg;
        UpdateFileUpdateManager.Instance.UpdataProgressEvent += UpdataProgress;
        updateBtn.onClick.AddListener(OnClickUpdateBtn);
        IgnoreUpdataBtn.onClick.AddListener(OnClickNotUpdataBtn);
        cancelUpdataBtn.onClick.AddListener(OnCancelUpdataBtn);
        tipsBtn.onClick.AddListener(CloseTips);
    }

    private void OnDestroy()
    {
        UpdateFileUpdateManager.Instance.UpdataProgressEvent -= UpdataProgress;
        UpdateFileUpdateManager.Instance.UpdataMsgEvent -= UpdataMsg;
        updateBtn.onClick.RemoveAllListeners();
        IgnoreUpdataBtn.onClick.RemoveAllListeners();
        cancelUpdataBtn.onClick.RemoveAllListeners();
        tipsBtn.onClick.RemoveAllListeners();
    }

    //关闭提示
    public void CloseTips()
    {
        AboutManager.Instance.CloseTIP();
    }

    public void OnClickUpdateBtn()
    {
        // The notice text is chosen by VR mode before the progress view appears and the download
        // begins.
        UpdateXinXi();
        updateUI.SetActive(true);
        UpdateFileUpdateManager.Instance.UpdataEvent();
    }
    public void OnClickNotUpdataBtn()
    {
        UpdateFileUpdateManager.Instance.IgnoreUpdataEvent();
        AboutManager.Instance.CloseUpdatePanel();
    }

    public void OnCancelUpdataBtn()
    {
        UpdateFileUpdateManager.Instance.CancelUpdataEvent.Invoke();
        AboutManager.Instance.CloseUpdateUI();
    }
    void UpdataProgress(int value)
    {
        Debug.LogError("ZK---Bo--当前的进度条进度:" + value);
        // The value is a 0–100 percentage. For example, 45 sets the slider to 0.45 and the label
        // to "45%". The float cast is needed because integer division would give 0 for every value
        // below 100.
        downloadProgress.value = (float)value / 100;
        textProgress.text = value + "%";
    }

    void UpdataMsg(string msg)
    {
        textShowMsg.text = msg;
    }

    private void UpdateXinXi()
    {
        // The message depends on whether the app is running in VR.
        if (Global.Instance.isVR)
        {
            updateXinXi.text = "更新中，即将退出VR，请摘下VR眼镜~";
        }
        else
        {
            updateXinXi.text = "火速更新中";
        }
    }

    /// <summary>
    /// 1-强制 2-提示
    /// </summary>
    /// <param name="model"></param>
    public void InitUpdatePanel(int model)
    {
        //更新发现UI
        versionFoundedUI.SetActive(true);
        //更新过程UI
        updateUI.SetActive(false);

        // Mode 1 hides both ignore and cancel, so the only choice left is to update. Mode 2 shows
        // both. Any other value hides versionFoundedUI as well, which leaves both views hidden.
        switch (model)
        {
            case 1:
                IgnoreUpdataBtn.gameObject.SetActive(false);
                cancelUpdataBtn.gameObject.SetActive(false);
                break;
            case 2:
                IgnoreUpdataBtn.gameObject.SetActive(true);
                cancelUpdataBtn.gameObject.SetActive(true);
                break;
            default:
                versionFoundedUI.SetActive(false);
                break;
        }
    }

}
