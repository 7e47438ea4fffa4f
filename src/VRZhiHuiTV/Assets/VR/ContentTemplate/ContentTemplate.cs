/*
 * Shows one channel page of video thumbnails and lets the user switch to it. InitData binds a
 * channel node's vods to child slots. A template whose object name contains "904" collects
 * VideoThumbItemContentControl children and refreshes the large poster from the first slot. Any
 * other template picks the child group named after layoutType. FreshData rebinds a new list to the
 * slots gathered by the last InitData. The recast button moves channel navigation to this
 * template's page and switches to it, with a click interval shared through Global.
 */
using ZENNETO.StanderMobile.Utilites;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using WelvaVan;

public class ContentTemplate : MonoBehaviour
{
    /// <summary>
    /// recastBtn and group are looked up again in Awake, so any values set in the inspector are
    /// replaced.
    /// </summary>
    public Button recastBtn;
    public TextMeshProUGUI title;
    public CanvasGroup group;
    public List<VRContentListVodItemRespVo> mVodDataList;
    public List<VideoThumbItem> mVodUIList;
    public List<VideoThumbItemContentControl> mVodBtnUIList;
    /// <summary>
    /// Channel index shown by this template, set in InitData and used by the page logic in
    /// OnRecastBtnClicked.
    /// </summary>
    public int templateIndex;
    public int Count = 6;
    /// <summary>
    /// Holds the name of the last gathered child group. The default "901" never equals a built name
    /// such as "ContentThumbItem_901", so the first non-904 InitData always gathers the slots.
    /// </summary>
    private string prvTempName = "901";
    /// <summary>
    /// Minimum number of seconds between recast clicks. The previous click time lives in Global, so
    /// the interval applies across all templates.
    /// </summary>
    private float intervalTime = 1.2f;

    public virtual void Awake()
    {
        recastBtn = transform.Find("RecastButton").GetComponent<Button>();
        group = transform.Find("RecastButton").GetComponent<CanvasGroup>();
        recastBtn.gameObject.AddComponent<BoxCollider>().size = new Vector3(1300, 700, 1);
        recastBtn.onClick.AddListener(OnRecastBtnClicked);

        // Subscribes to the shared refresh event; OnDestroy removes the handler so a destroyed
        // template is not called.
        Singleton<ChannelMasterManager>.Instance.RefreshPicEvent += RefreshVideoThumbItemPic;
    }

    private void OnDestroy() {
        Singleton<ChannelMasterManager>.Instance.RefreshPicEvent -= RefreshVideoThumbItemPic;
    }

    public virtual void InitData(int index, VRContentListSubNodesItemRespVo node)
    {
        Debug.Log("Alex--->更新模板数据" + index + " node = " + Newtonsoft.Json.JsonConvert.SerializeObject(node));

        // The button is disabled on the template of the current channel, so clicking the page
        // already in front does nothing.
        recastBtn.enabled = (index == Singleton<ChannelMasterManager>.Instance.currentIndex ? false : true);
        // The title comes from the nav bar's channel list at the same index, so index must be
        // within that list.
        title.text = Singleton<ChannelNaviListBar>.Instance.mChannelItemListData[index].name;
        templateIndex = index;
        if (name.Contains("904")) {
            prvTempName = "ContentThumbItem_904";
            mVodBtnUIList.Clear();
            // Without includeInactive, only children that are active at this moment are collected.
            mVodBtnUIList = GetComponentsInChildren<VideoThumbItemContentControl>().ToList();
            Count = mVodBtnUIList.Count;
            mVodDataList = node.vods;
            mVodUIList = GetComponentsInChildren<VideoThumbItem>().ToList();
            for (int i = 0; i < mVodBtnUIList.Count; i++) {
                if (i < mVodDataList.Count) {
                    mVodBtnUIList[i].gameObject.SetActive(true);
                    mVodBtnUIList[i].InitData(mVodDataList[i], node.isShowCntName);
                    if (i == 0) {
                        Debug.Log("更新大海报图");
                        // The first slot's handler is what updates the template's large poster.
                        mVodBtnUIList[i].OnClickUpdateContentHandler();
                    }
                } else {
                    mVodBtnUIList[i].Clear();
                }
            }
        } else {
            mVodDataList = node.vods;
            // An empty layoutType falls back to "901". For example, "" becomes
            // "ContentThumbItem_901", which is then looked up as a child.
            if (node.layoutType == "") {
                node.layoutType = "901";
            }

            string tempName = "ContentThumbItem_" + node.layoutType;
            Debug.Log("Alex---> Change tempName = " + tempName);
            //为了解决 FreshTemplate调用了InitData方法导致_items数量不对
            if (tempName != prvTempName) {
                prvTempName = tempName;
                // The child named tempName must exist under this template, and only its currently
                // active VideoThumbItems are collected.
                mVodUIList = transform.Find(tempName).GetComponentsInChildren<VideoThumbItem>().ToList();
            }
            Count = mVodUIList.Count;
            for (int i = 0; i < mVodUIList.Count; i++) {
                if (i < mVodDataList.Count) {
                    mVodUIList[i].gameObject.SetActive(true);
                    mVodUIList[i].InitData(mVodDataList[i], node.isShowCntName);
                } else {
                    // Surplus slots are hidden here, while FreshData calls Clear on them instead.
                    mVodUIList[i].gameObject.SetActive(false);
                }
            }
        }
        Debug.Log("Alex---> current page count = " + Count);
    }

    /// <summary>
    /// Reuses the slot lists from the last InitData without gathering them again, so the refreshed
    /// data must fit the same layout.
    /// </summary>
    public virtual void FreshData(VRRefreshVodListRespVo nodes)
    {
        Debug.Log("刷新数据显示  " + "模板:" + this.name + "数据数量:" + nodes.vods.Count);
        mVodDataList = nodes.vods;
        if (name.Contains("904")) {
            for (int i = 0; i < mVodBtnUIList.Count; i++) {
                if (i < mVodDataList.Count) {
                    mVodBtnUIList[i].gameObject.SetActive(true);
                    mVodBtnUIList[i].InitData(mVodDataList[i], nodes.isShowCntName);
                    if (i == 0) {
                        Debug.Log("更新大海报图");
                        mVodBtnUIList[i].OnClickUpdateContentHandler();
                    }
                } else {
                    mVodBtnUIList[i].Clear();
                }
            }
        } else {
            mVodDataList = nodes.vods;
            for (int i = 0; i < mVodUIList.Count; i++) {
                if (i < mVodDataList.Count) {
                    mVodUIList[i].gameObject.SetActive(true);
                    mVodUIList[i].InitData(mVodDataList[i], nodes.isShowCntName);
                } else {
                    mVodUIList[i].Clear();
                }
            }
        }
    }

    public void RefreshVideoThumbItemPic() {
        // Each event schedules another call by name 1.5 seconds later; several events in a row
        // give several refreshes.
        Invoke("DelayRefreshPic", 1.5f);
    }

    void DelayRefreshPic() {
        // Skips templates that are inactive or pushed back past local z 5, as the existing note
        // says these are not on display.
        if (!gameObject.activeSelf || transform.localPosition.z > 5) {
            return;//不在显示的模板 不处理
        }
        Debug.LogError("Dana ——————> 点击频道 刷新海报: " + transform.name);
        for (int i = 0; i < mVodUIList.Count; i++) {
            // Only slots that have data are refreshed.
            if (i < mVodDataList.Count) {
                mVodUIList[i].RefreshPic();
            }
        }
    }

    public void OnRecastBtnClicked()
    {
        Debug.Log("OnPageHandler ========OnRecastBtnClicked");
        // Debounce: with the previous click at 10.0 s and this one at 10.8 s, 0.8 < 1.2 and the
        // click is ignored.
        if (Time.time - Global.Instance.prvOnRecastClickTime < intervalTime) {
            return;
        }
        Global.Instance.prvOnRecastClickTime = Time.time;

        // Channels are paged five at a time, with page = templateIndex / 5 + 1. Going from the
        // last channel to index 0 wraps forward to page 1, and going from 0 to the last wraps back
        // with true. Moving up to index 5 from 4 gives page 2, and moving down to index 4 from 5
        // gives page 1 with true. Any other move only updates the navigation highlight.
        if (templateIndex == 0 && Global.Instance.oldTemplateIndex == Global.Instance.totalChannelItems - 1) {
            Singleton<ChannelNaviListBar>.Instance.OnChangePageBtnClicked(templateIndex / 5 + 1);
        } else if (templateIndex == Global.Instance.totalChannelItems - 1 && Global.Instance.oldTemplateIndex == 0) {
            Singleton<ChannelNaviListBar>.Instance.OnChangePageBtnClicked(templateIndex / 5 + 1, true);
        } else if (templateIndex > Global.Instance.oldTemplateIndex && templateIndex % 5 == 0) {
            Singleton<ChannelNaviListBar>.Instance.OnChangePageBtnClicked(templateIndex / 5 + 1);
        } else if (templateIndex < Global.Instance.oldTemplateIndex && (templateIndex + 1) % 5 == 0) {
            Singleton<ChannelNaviListBar>.Instance.OnChangePageBtnClicked(templateIndex / 5 + 1, true);
        } else {
            Debug.Log("Alex---> OnRecastBtnClicked UpdateChannelNavi " + templateIndex);
            Singleton<ChannelNaviListBar>.Instance.UpdateChannelNavi(templateIndex);
        }

        // oldTemplateIndex is updated only after the page checks above, because those checks
        // compare against the previous template.
        Singleton<ChannelMasterManager>.Instance.SwitchAndChangeTemplate(templateIndex);
        Global.Instance.oldTemplateIndex = templateIndex;
    }
}
