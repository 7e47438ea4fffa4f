/*
 * Routes a clicked non-VOD item by zjContentOfClick.detailType. "16" and unknown types play
 * through PlayVideoManagr, "200" opens a channel column through the assigned ChannelMasterManager,
 * and "0010" opens a web page. JumpH5 stores the URL, title and page name in Global, reports the
 * visit through APIHelper, and then loads the ShowWebView scene.
 */
using System;
using ZENNETO.StanderMobile.Utilites;
using LitJson;
using UnityEngine;
using WelvaVan;

/// <summary>
/// 视频跳转
/// </summary>
public class VideoContentJumpManager : Singleton<VideoContentJumpManager>
{
	[Header("频道控制管理")]
	public ChannelMasterManager mgr;
	
	// 内容跳转
	public void ContentJump(VRContentListVodItemRespVo data, string displayType = "0")
	{
		string detailType = data.zjContentOfClick.detailType;
		Debug.LogError($"KT ——————> 跳转节目的数据：{JsonMapper.ToJson(data.zjContentOfClick)}");
		switch (detailType)
		{
			case "16":
				Debug.LogError($"KT ——————> 直播播放");
				PlayVideoManagr.Instance.PlayVideo(data.vodId, displayType);

				break;
			case "200":
				Debug.LogError($"KT ——————> 跳转指定频道下栏目");
				// Rejects a repeat click within intervalTime seconds of prvOnClickTime unless
				// isOnPage is set. This check reads prvOnClickTime but does not update it.
				if (Time.time - Global.Instance.prvOnClickTime < Global.Instance.intervalTime && !Global.Instance.isOnPage)
				{
					// 点击间隔小于设定时间且页面未加载时，不可点
					MessageBox.Instance.ShowNoBtnBox("数据获取中，请稍后！", Color.white, 3);
					return;
				}

				string vipChannelId = data.zjContentOfClick.vipChannelId;
				string tvCategoryId = data.zjContentOfClick.tvCategoryId;
				// If mgr is not assigned or either id is empty, the click does nothing.
				if (mgr && !string.IsNullOrEmpty(vipChannelId) && !string.IsNullOrEmpty(tvCategoryId))
				{
					Debug.LogError($"KT ——————> 跳转指定频道 匹配栏目 vipChannelId: {vipChannelId} tvCategoryId: {tvCategoryId}");
					mgr.JumpOrderChannel(vipChannelId, tvCategoryId);
				}

				break;
			case "0010":
				Debug.LogError($"KT ——————> PBS页面（活动页、专题页、H5）");
				Debug.LogError($"KT ——————> H5 Name: {data.zjContentOfClick.pageName}Url: {data.zjContentOfClick.url}");
				JumpH5(data.zjContentOfClick.url, data.zjContentOfClick.pageName);

				break;
			default:
				PlayVideoManagr.Instance.PlayVideo(data.vodId, displayType);
				break;
		}
	}

	// 跳转H5
	public void JumpH5(string url, string pageName)
	{
		if (!string.IsNullOrEmpty(url))
		{
			Global.Instance.loadWebUrl = url;
			Global.Instance.webTitle = pageName;
			
			// The page name is the last path segment before the first ".jsp", so
			// "a/b/page.jsp?x=1" gives "page.jsp". A URL without ".jsp" still has ".jsp" appended
			// to its last segment.
			string[] subStrings = url.Split(new[] { ".jsp" }, StringSplitOptions.RemoveEmptyEntries)[0].Split('/');
			Global.Instance.webName = subStrings[subStrings.Length - 1] + ".jsp";
			Debug.Log($"H5 真实 页面名称：{Global.Instance.webName}");

			// 移动端主题抓取-页面访问
			APIHelper.Instance.AppOwnH5("4", Global.Instance.webName, Global.Instance.CurrentItemVod.ivopSrcCode, Global.Instance.CurrentItemVod.ivopPsrcCode, "0");
			
			// The visit report reads Global.CurrentItemVod, which is set by the tile's play
			// handler before it jumps.
			UnityEngine.SceneManagement.SceneManager.LoadScene("ShowWebView");
			
			// 恢复UI 位置
			UIMainManager uiMainManager = FindObjectOfType<UIMainManager>();
			if (uiMainManager)
			{
				uiMainManager.SetMainUIPosition();
			}
		}
	}
}
