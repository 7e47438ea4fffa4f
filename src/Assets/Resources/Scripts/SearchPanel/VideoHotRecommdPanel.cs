/*
 * Fetches hot recommendation videos through APIHelper for the current Global AppType whenever Show
 * is called. The callback replaces RecommdVodDatas with a copy of the returned vods and refreshes
 * the fixed set of VideoRecommdItem slots in order. Each slot with a matching entry is activated
 * and filled, and each remaining slot is cleared.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WelvaVan;
using ZENNETO.StanderMobile.Utilites;

/// <summary>
/// 火爆推荐数据面板
/// </summary>
public class VideoHotRecommdPanel : MonoBehaviour
{
    /// <summary>
    /// These slots are assigned in the inspector; their count caps how many recommendations are
    /// shown, and extra data is kept but not displayed.
    /// </summary>
    public List<VideoRecommdItem> VideoRecommdItems = new List<VideoRecommdItem>();

    //热门推荐数据集合
    public List<HotRecommdVodData> RecommdVodDatas = new List<HotRecommdVodData>();

    void Start()
    {

    }

    /// <summary>
    /// 初始化热搜数据
    /// </summary>
    public void InitHotRecommdDataList()
    {
        Singleton<APIHelper>.Instance.GetHotRecommdResults(Singleton<Global>.Instance.AppType, OnGetHotRecommdResultsCallBack);
    }

    /// <summary>
    /// 火爆推荐数据面板
    /// </summary>
    /// <param name="hotRecommadVodsReturnData"></param>
    private void OnGetHotRecommdResultsCallBack(HotRecommadVodsReturnData hotRecommadVodsReturnData)
    {
        // A null response or null vods leaves the earlier data and UI unchanged.
        if (hotRecommadVodsReturnData == null || hotRecommadVodsReturnData.vods == null)
        {
            return;
        }
        if (RecommdVodDatas == null)
        {
            RecommdVodDatas = new List<HotRecommdVodData>();
        }
        RecommdVodDatas.Clear();
        // The vods are copied into a new list, so later changes to the response's list do not
        // alter what the panel holds.
        RecommdVodDatas = new List<HotRecommdVodData>(hotRecommadVodsReturnData.vods);

        UpdateHotRecommdUI();
    }

    public void Show()
    {
        InitHotRecommdDataList();
    }

    /// <summary>
    /// 更新火爆推荐面板上的UI
    /// </summary>
    private void UpdateHotRecommdUI()
    {
        // Example: with 5 slots and 3 vods, slots 0 to 2 are activated and filled and slots 3 and
        // 4 are cleared; with 7 vods, the last 2 are not shown.
        for (int i = 0; i < VideoRecommdItems.Count; i++)
        {
            if (i < RecommdVodDatas.Count)
            {
                VideoRecommdItems[i].gameObject.SetActive(true);
                VideoRecommdItems[i].InitData(RecommdVodDatas[i]);
            }
            else
            {
                VideoRecommdItems[i].Clear();
            }
        }
    }
}
