/*
 * One entry in the search-history list. Awake finds the entry's Button and text label and wires up
 * the click. Init stores the keyword and the owning VideoHistorySearchPanel, shows the keyword,
 * activates the object and enables the button. A click passes the stored keyword to the panel's
 * OnVodHisSearchItemCallBack, but only when both the panel and the callback are set; before Init,
 * clicks send nothing.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class VideoHistorySearchItem : MonoBehaviour
{
    string KeyWord;
    public TextMeshProUGUI KeyWordTextObj;
    public Button HisSearchBtn;
    VideoHistorySearchPanel VideoHistorySearchPanel;

    void Awake()
    {
        // Awake replaces any inspector references with components found here, so the prefab needs
        // a Button on this object and a TextMeshProUGUI on it or a child.
        KeyWordTextObj = transform.GetComponentInChildren<TextMeshProUGUI>();
        HisSearchBtn = transform.GetComponent<Button>();
        HisSearchBtn.onClick.AddListener(OnHisSearchBtnClick);
    }
    private void OnDestroy()
    {
        // Pairs with the AddListener in Awake so the destroyed item's handler does not stay
        // registered.
        HisSearchBtn.onClick.RemoveListener(OnHisSearchBtnClick);
    }


    private void OnHisSearchBtnClick()
    {
        if (VideoHistorySearchPanel != null)
        {
            if(VideoHistorySearchPanel.OnVodHisSearchItemCallBack != null)
            {
                VideoHistorySearchPanel.OnVodHisSearchItemCallBack(KeyWord);
            }
        }
    }

    /// <summary>
    /// 初始化当前热搜项
    /// </summary>
    public void Init(string keyWord, VideoHistorySearchPanel VideoHistorySearchPanel)
    {
        this.VideoHistorySearchPanel = VideoHistorySearchPanel;
        KeyWord = keyWord;
        Debug.Log("VideoHistorySearchItem  Init ==="+ keyWord);
        if (KeyWordTextObj != null)
        {
            KeyWordTextObj.text = keyWord;
        }
        // Calling Init on a hidden item shows it again, so one item can be given a new keyword and
        // reused.
        if (!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
        }
        SetInteractable(true);
    }

    /// <summary>
    /// 设置历史搜索按钮是否可点击
    /// </summary>
    /// <param name="isEnable"></param>
    public void SetInteractable(bool isEnable)
    {
        if (HisSearchBtn != null)
        {
            HisSearchBtn.interactable = isEnable;
        }
    }
}
