/*
 * Keeps one persistent favorite-toggle service that flips a video's favorite state through the API
 * and mirrors the result on a button image and on the detail object. InitUpdateFavoriteStatus sets
 * the current detail and image and paints the stored state. FavoriteVODADDorDEL sends a delete or
 * add request. Its callback sets the current detail and image again, and then UpdateFavoriteStatus
 * swaps the sprite and writes the new state back into vodInfo.
 */
using ZENNETO.StanderMobile.Utilites;
using System;
using UnityEngine;
using UnityEngine.UI;
using WelvaVan;

public class PlayFavoriteManager : Singleton<PlayFavoriteManager> {

    /// <summary>
    /// Raised only by UpdateEPGPlayFavoriteData with a vod id; the subscribers decide what to
    /// refresh.
    /// </summary>
    public event Action<string> UpdatePlayFavoriteData;


    VRVodDetailRespVo curDetail;
    Image curImage;

    private void Awake() {
        // Survives scene loads, so the current detail and image stay held across scenes.
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// 初始化收藏数据
    /// </summary>
    /// <param name="detail"></param>
    /// <param name="image"></param>
    public void InitUpdateFavoriteStatus(VRVodDetailRespVo detail, Image image) {
        this.curDetail = detail;
        this.curImage = image;
        UpdateFavoriteStatus(detail.vodInfo.isFavorite);
    }

    public void UpdateEPGPlayFavoriteData(string vodID) {
        UpdatePlayFavoriteData?.Invoke(vodID);
    }

    /// <summary>
    /// 点击收藏按钮收藏
    /// </summary>
    /// <param name="detail"></param>
    /// <param name="image"></param>
    public void FavoriteVODADDorDEL(VRVodDetailRespVo detail, Image image) {
        if (detail != null && detail.vodInfo != null) {
            string _favoriteState = detail.vodInfo.isFavorite;
            // The state strings are "1" for favorited and "0" for not favorited; any other value
            // sends no request.
            if (_favoriteState == "1") { // 目前是收藏的状态，当前要删除收藏
                Singleton<APIHelper>.Instance.FavoriteVODADDorDEL(detail.vodInfo.vodId, FavoriteAction.DELETE, (success, error, data, request, response) => {
                    Debug.Log("收藏 返回报文：" + response.text);
                    // The callback runs later, so it points the state back at this click's detail
                    // and image in case another item was set up in the meantime.
                    this.curDetail = detail;
                    this.curImage = image;
                    // On failure neither the sprite nor isFavorite changes.
                    if (success) {
                        Debug.Log("取消收藏 vodId：" + detail.vodInfo.vodId + " 成功");
                        UpdateFavoriteStatus("0");// 已收藏-》未收藏
                    }
                });
            } else if (_favoriteState == "0") { // 目前未收藏，要添加收藏
                Singleton<APIHelper>.Instance.FavoriteVODADDorDEL(detail.vodInfo.vodId, FavoriteAction.ADD, (success, error, data, request, response) => {
                    Debug.Log("收藏 返回报文：" + response.text);
                    this.curDetail = detail;
                    this.curImage = image;
                    if (success) {
                        Debug.Log("点击收藏 vodId：" + detail.vodInfo.vodId + " 成功");
                        UpdateFavoriteStatus("1"); // 未收藏-》已收藏
                    }
                });
            }
        }
    }

    /// <summary>
    /// 更新收藏按钮状态
    /// 收藏状态：
    /// 1：已收藏
    /// 0：未收藏
    /// </summary>
    private void UpdateFavoriteStatus(string status) {
        // A status other than "1" or "0" leaves the sprite as it is but is still written into
        // vodInfo.
        if (status == "1") {
            curImage.sprite = Singleton<ResourcesManager>.Instance.collect;
        } else if (status == "0") {
            curImage.sprite = Singleton<ResourcesManager>.Instance.nocollect;
        }
        UpdateVodInfoFavoriteData(status);
    }

    /// <summary>
    /// 更新VodInfoFavoriteData的收藏状态
    /// </summary>
    void UpdateVodInfoFavoriteData(string status) {
        curDetail.vodInfo.isFavorite = status;
    }
}
