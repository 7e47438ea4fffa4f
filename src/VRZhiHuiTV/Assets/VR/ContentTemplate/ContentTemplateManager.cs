/*
 * A singleton that finds a named child template, binds a channel node to it and enables play and
 * collect only on the current channel's thumbnails. FreshTemplate passes refreshed data to
 * currentTemplate, which this file never sets. Awake loads the normal and selected sprites for the
 * second-level menu from Resources.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZENNETO.StanderMobile.Utilites;
using WelvaVan;
using System.Linq;
using ZENNETO.StanderMobile;

public class ContentTemplateManager : Singleton<ContentTemplateManager> {
    public ContentTemplate template;
    public ContentTemplate currentTemplate;
    public VRContentListSubNodesItemRespVo data;
    public VRRefreshVodListRespVo refreshData;

    public Sprite SecMenuSprite_N;  // 二级栏目背景图资源
    public Sprite SecMenuSprite_S;  // 二级栏目背景图资源

    private void Awake() {
        // Resources.Load returns null when the asset is missing, and any sprite set in the
        // inspector is overwritten here.
        SecMenuSprite_N = Resources.Load<Sprite>("Template/Images/RoundedSmall_N");
        SecMenuSprite_S = Resources.Load<Sprite>("Template/Images/RoundedSmall_S");
    }

    void Start() {
    }

    /// <summary>
    /// 初始化模板方法
    /// </summary>
    /// <param name="index"></param>
    /// <param name="data"></param>
    public void InitTemplate(int index, VRContentListSubNodesItemRespVo data, string objName) {
        this.data = data;
        Debug.Log("Ben---> Template index = " + index + " layoutType = " + data.layoutType + " objName = " + objName);
        Transform temp = transform.Find(objName);
        // When objName is not found, template keeps its previous value and InitData below runs on
        // that template.
        if (temp != null) {
            template = temp.GetComponent<ContentTemplate>();
        }

        template.InitData(index, data);

        Debug.Log("Ben----------ChannelMasterManager.Instance.currentIndex=" + Singleton<ChannelMasterManager>.Instance.currentIndex);
        // For 904 templates this is the VideoThumbItem list gathered in ContentTemplate's 904
        // branch.
        List<VideoThumbItem> _items = template.mVodUIList;
        Debug.Log("Ben---------------------------------------_items.count=" + _items.Count);
        foreach (VideoThumbItem _itemcontrol in _items) {
            // Thumbnails get play and collect only when this index is the ChannelMasterManager's
            // current index.
            _itemcontrol.Enable_PlayAndCollect(index == Singleton<ChannelMasterManager>.Instance.currentIndex);
        }
        Debug.Log("Ben------------------------------InitTemplate    index=" + index + "currentindex=" + Singleton<ChannelMasterManager>.Instance.currentIndex);
    }

    public void FreshTemplate(VRRefreshVodListRespVo data) {
        Debug.Log("刷新模板数据  FreshTemplate " + this.currentTemplate.name);
        this.refreshData = data;
        // currentTemplate must have been assigned before this call.
        currentTemplate.FreshData(refreshData);
    }

}
