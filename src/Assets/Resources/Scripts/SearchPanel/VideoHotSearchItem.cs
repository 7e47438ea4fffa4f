/*
 * One hot-search entry. Awake registers the click on HotSearchBtn, and Init stores the hot word
 * and its VideoHotSearchItemPanel, updates the label, activates the item and enables it. A click
 * sends the word to the panel's OnVodHotSearchItemCallBack when both are set.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class VideoHotSearchItem : MonoBehaviour
{
    string HotWord;
    public TextMeshProUGUI HotWordTextObj;
    public Button HotSearchBtn;
    VideoHotSearchItemPanel VideoHotSearchItemPanel;

    void Awake()
    {
        // HotSearchBtn is not looked up here, so it must be assigned in the inspector before Awake
        // runs.
        HotSearchBtn.onClick.AddListener(HotSearchBtnClick);
    }
    private void OnDestroy()
    {
        HotSearchBtn.onClick.RemoveListener(HotSearchBtnClick);
    }

    private void HotSearchBtnClick()
    {
        // Until Init sets the panel, clicks do nothing.
        if ((VideoHotSearchItemPanel != null))
        {
            if (VideoHotSearchItemPanel.OnVodHotSearchItemCallBack != null)
            {
                VideoHotSearchItemPanel.OnVodHotSearchItemCallBack(HotWord);
            }
        }
    }

    /// <summary>
    /// 初始化当前热搜项
    /// </summary>
    /// <param name="hotWord"></param>
    public void Init(string hotWord, VideoHotSearchItemPanel videoHotSearchItemPanel)
    {
        this.VideoHotSearchItemPanel = videoHotSearchItemPanel;
        HotWord = hotWord;
        if (HotWordTextObj != null)
        {
            HotWordTextObj.text = hotWord;
        }
        if (!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
        }
        SetInteractable(true);
    }

    /// <summary>
    /// 设置热拽按钮是否可点击
    /// </summary>
    /// <param name="isEnable"></param>
    public void SetInteractable(bool isEnable)
    {
        // The null check lets SetInteractable be called even when no button is assigned.
        if (HotSearchBtn != null)
        {
            HotSearchBtn.interactable = isEnable;
        }
    }
}
