/*
 * Drives an update dialog with two views: InitUpdatePanel shows the version-found view and chooses
 * which buttons appear, and the update view opens when the update button is clicked. Button clicks
 * are passed on to events on FileUpdateManager, while its progress and message events feed the
 * slider and texts; those subscriptions last from Awake to OnDestroy.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InitUpdatePanelManager : MonoBehaviour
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
  /// <summary>
  /// Set by the owner; the ignore and cancel handlers invoke it directly, so it must be assigned
  /// before those buttons are clicked.
  /// </summary>
  public Action CloseUpdatePanelEvent;

  private void Awake()
  {
    FileUpdateManager.Instance.UpdataProgressEvent += UpdataProgress;
    FileUpdateManager.Instance.UpdataMsgEvent += UpdataMsg;
  }

  private void Start()
  {
    updateBtn.onClick.AddListener(OnClickUpdateBtn);
    IgnoreUpdataBtn.onClick.AddListener(OnClickNotUpdataBtn);
    cancelUpdataBtn.onClick.AddListener(OnCancelUpdataBtn);
  }

  private void OnDestroy()
  {
    FileUpdateManager.Instance.UpdataProgressEvent -= UpdataProgress;
    FileUpdateManager.Instance.UpdataMsgEvent -= UpdataMsg;
    updateBtn.onClick.RemoveAllListeners();
    IgnoreUpdataBtn.onClick.RemoveAllListeners();
    cancelUpdataBtn.onClick.RemoveAllListeners();
  }

  public void OnClickUpdateBtn()
  {
    updateUI.SetActive(true);
    FileUpdateManager.Instance.UpdataEvent.Invoke();
  }


  public void OnClickNotUpdataBtn()
  {
    FileUpdateManager.Instance.IgnoreUpdataEvent.Invoke();
    CloseUpdatePanelEvent();
  }

  public void OnCancelUpdataBtn()
  {
    FileUpdateManager.Instance.CancelUpdataEvent.Invoke();
    CloseUpdatePanelEvent();
  }

  //更新进度
  private void UpdataProgress(int value)
  {
    // Progress arrives as a percent: 45 sets the slider to 0.45 and the label to 45%.
    downloadProgress.value = value / 100f;
    textProgress.text = value + "%";
  }

  //更新提示语句
  private void UpdataMsg(string msg)
  {
    textShowMsg.text = msg;
  }

  public void InitUpdatePanel(int model)
  {
    versionFoundedUI.SetActive(true);
    updateUI.SetActive(false);
    // Mode 1 hides ignore and cancel so the update cannot be skipped; any mode other than 1 or 2
    // hides the version-found view.
    switch (model)
    {
      case 1:
        //强制更新
        IgnoreUpdataBtn.gameObject.SetActive(false);
        cancelUpdataBtn.gameObject.SetActive(false);
        break;
      case 2:
        //非强制更新
        IgnoreUpdataBtn.gameObject.SetActive(true);
        cancelUpdataBtn.gameObject.SetActive(true);
        break;
      default:
        versionFoundedUI.SetActive(false);
        break;
    }
  }
}
