/*
 * Drives a carousel of main-channel content templates. It loads the main channel list, fetches
 * each channel's sub-channel nodes on demand, builds one layout prefab per channel from Resources,
 * and slides the selected template to the centre with its neighbours on either side.
 * mTempleteList, indexed by main-channel position, is the shared state: request callbacks fill its
 * slots and the switch methods position and activate them. Global.Instance.oldTemplateIndex,
 * CurrentSubChannelListBar and ContentTemplateManager.currentTemplate record which template is
 * centred. Paging of the centred template goes through SetPage and a refresh request whose offset
 * comes from the page number. SwitchMainChannelHandler must record a channel before
 * SwitchAndChangeTemplate can request its template, because the latter reads ids from
 * m_firstChannelItemDataList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZENNETO.StanderMobile.Utilites;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using SydeviaSDK.Network;
using LitJson;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using WelvaVan;

/// <summary>
/// A singleton scene component. Its inspector references (main bar, template manager, page label
/// and buttons) must be assigned before Awake, which subscribes to them without null checks.
/// </summary>
public class ChannelMasterManager : Singleton<ChannelMasterManager>
{
    [Header("三屏栏目坐标位置")]
    private Vector3 centerPos = Vector3.zero;
    private Vector3 left1Pos = new Vector3(-1710, 0, 100);
    private Vector3 left2Pos = new Vector3(-3420, 0, 0);
    private Vector3 right1Pos = new Vector3(1240, 0, 100);
    private Vector3 right2Pos = new Vector3(2480, 0, 100);
    /// <summary>
    /// Raw response text of the latest sub-channel list request; both request callbacks overwrite
    /// it.
    /// </summary>
    private string SubChannelDataString="";

    [Header("UI引用")]
    public ChannelNaviListBar mMainChannelBar;
    public ContentTemplateManager mTempleteManager;
    /// <summary>
    /// One slot per main channel, indexed like m_firstChannelItemDataList. A slot stays null until
    /// that channel's sub-channel list arrives and its template is built.
    /// </summary>
    public GameObject[] mTempleteList;
    public Text pageTxt;
    public Button pagePrevBtn;
    public Button pageNextBtn;
    /// <summary>
    /// Set to the first child of the template built most recently by
    /// OnGetSubChannelListDataHandler; it is not kept per template.
    /// </summary>
    [Tooltip("左侧海报图")]
    GameObject m_LeftPosterPanel;

    [Header("数据")]
    public VRChannelListItemRespVo MainChannelData;
    public VRContentListSubNodesItemRespVo SubChannelData;
    public VRContentListSubNodesItemRespVo CurrentSubChannelData;
    public VRRefreshVodListRespVo FreshChannelData;
    /// <summary>
    /// m_NodesDataList holds the nodes of the latest response. m_AllNodesDataList accumulates the
    /// nodes of every response, and SwitchSubChannelHandler searches it by categoryId.
    /// </summary>
    public List<VRContentListSubNodesItemRespVo> m_NodesDataList;
    public List<VRContentListSubNodesItemRespVo> m_AllNodesDataList;
    public List<VRContentListVodItemRespVo> m_FreshNodesDataList;
    /// <summary>
    /// Main-channel items by carousel index. When the array's length is zero,
    /// SwitchMainChannelHandler allocates totalChannelItems entries. It is read when a template
    /// must be requested later or retried.
    /// </summary>
    public VRChannelListItemRespVo[] m_firstChannelItemDataList;

    /// <summary>
    /// Index of the centred main-channel template. SwitchAndChangeTemplate derives the slide
    /// direction from the difference between the new index and this value before overwriting it.
    /// </summary>
    [NonSerialized] public int currentIndex = 0; //当前显示模板的index
    private int switchIndex;    //将要显示模板的index
    /// <summary>
    /// Timeout retry counter for sub-channel requests. It is shared by all indices and reset only
    /// when a main channel is selected.
    /// </summary>
    private int subCount = 0;
    public int perPageCount = 6;
    /// <summary>
    /// 1-based page of the centred template. perPageCount is overwritten with the template's item
    /// Count before pages are computed.
    /// </summary>
    public int curPageIndex = 1;
    private int maxPageCount = 1;
    private string curSubChannelId="";

    /// <summary>
    /// Used as the tween duration in seconds for every move, fade and scale, not as a rate.
    /// </summary>
    private float animationSpeed = 1.3f;

    /// <summary>
    /// Paging controls start hidden; SetPage shows them only when there is more than one page. The
    /// touch-paging hook is added only for the two GVR equipment models. OnDestroy removes it under
    /// the same condition, so the handler is not left on VRViewManager.
    /// </summary>
    void Awake()
    {
        mMainChannelBar.OnSelectHandler += SwitchMainChannelHandler;
        pageNextBtn.onClick.AddListener(OnPageNextHandler);
        pagePrevBtn.onClick.AddListener(OnPagePrevHandler);

        pageTxt.gameObject.SetActive(false);
        pagePrevBtn.gameObject.SetActive(false);
        pageNextBtn.gameObject.SetActive(false);

        if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.GVR||
            Singleton<SDKGlobalManager>.Instance.sdkDefaultModel ==EquipmentModel.GVRSDK)
        {
            if(VRViewManager.Instance!=null)
            {
                VRViewManager.Instance.onTouchMoveEPGPageHandler += OnPageHandler;
            }
        }
    }

    private void OnDestroy()
    {
        if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.GVR ||
            Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
        {
            if (VRViewManager.Instance != null)
            {
                VRViewManager.Instance.onTouchMoveEPGPageHandler -= OnPageHandler;
            }
        }
    }
    /// <summary>
    /// A touch swipe activates a neighbouring template through its recast button, wrapping at both
    /// ends. The local currentIndex comes from Global.oldTemplateIndex, not from the field of the
    /// same name. When isMoveRight is false the right neighbour is used; e.g. with 6 channels and
    /// index 5, rightIndex becomes 6 and wraps to 0.
    /// </summary>
    public void OnPageHandler(bool isMoveRight)
    {

        int currentIndex = Singleton<Global>.Instance.oldTemplateIndex;
        Debug.Log("OnPageHandler ======currentIndex==="+currentIndex);

        if (!isMoveRight)
        {
            int rightIndex = currentIndex + 1;
            if (rightIndex == Singleton<Global>.Instance.totalChannelItems)
            {
                rightIndex = 0;
            }

            // Slots without a template yet are skipped, so a swipe toward an unloaded channel does
            // nothing.
            if (mTempleteList[rightIndex] != null)
            {
                Debug.Log("OnPageHandler ======rightIndex="+ rightIndex+ " mTempleteList[rightIndex]==="+mTempleteList[rightIndex].gameObject.name);
                mTempleteList[rightIndex].GetComponent<ContentTemplate>().OnRecastBtnClicked();
            }
        }
        else
        {
            int leftIndex = currentIndex - 1;
            if (leftIndex < 0)
            {
                leftIndex = Singleton<Global>.Instance.totalChannelItems - 1;
            }

            if (mTempleteList[leftIndex] != null)
            {
                Debug.Log("OnPageHandler ======leftIndex=" + leftIndex + " mTempleteList[leftIndex]===" + mTempleteList[leftIndex].gameObject.name);
                mTempleteList[leftIndex].GetComponent<ContentTemplate>().OnRecastBtnClicked();
            }
        }
    }

    /// <summary>
    /// Tears down the carousel so it can be rebuilt. The main bar drops its data and every built
    /// template is destroyed. m_firstChannelItemDataList is replaced by an empty array, so the next
    /// SwitchMainChannelHandler call allocates it again with the current totalChannelItems.
    /// </summary>
    public void DestructionChannelList()
    {
        Debug.LogError("KL ——————> 销毁频道");
        mMainChannelBar.DestructionChannelListData();
        for (int i = 0; i < mTempleteList.Length; i++)
        {
            if (mTempleteList[i] != null)
            {
                // The slot keeps its reference. Unity's overloaded == null reports a destroyed
                // object as null once destruction completes at the end of the frame, so later null
                // checks see the slot as empty from then on.
                Destroy(mTempleteList[i].gameObject);
            }
        }
        currentIndex = 0;
        Array.Clear(m_firstChannelItemDataList, 0, m_firstChannelItemDataList.Length);
        m_firstChannelItemDataList = new VRChannelListItemRespVo[0];
    }

    /// <summary>
    /// Re-fetches the main channel sequence. On success the list goes to the main bar; on failure
    /// only the response message is logged.
    /// </summary>
    public void RefreshChannelList()
    {
        Debug.Log("Alex---> 刷新频道信息");
        Singleton<APIHelper>.Instance.GetVRChannelSequence(OnGetChannelDataHandler);
    }
    private void OnGetChannelDataHandler(bool success, string error, object data, HttpHelperRequest request, HttpHelperResponse response)
    {
        if (success)
        {
            mMainChannelBar.InitChannelListData(data as List<VRChannelListItemRespVo>);
        }
        else
        {
            Debug.LogError("获取频道信息出错" +response.message);
        }
    }
    
    /// <summary>
    /// Start of a login chain in which each step runs only if the previous one succeeded: EDS
    /// login, EPG login, authentication, then the channel sequence request whose list initialises
    /// the main bar. A failure at any step ends the chain with no log and no retry.
    /// </summary>
    private void OnLoginEdsHandler(bool success, string error, object data, HttpHelperRequest request, HttpHelperResponse response)
    {
        if (success)
        {
            Singleton<APIHelper>.Instance.LoginEPG(OnLoginEPGHandler);
        }
    }

    private void OnLoginEPGHandler(bool success, string error, object data, HttpHelperRequest request, HttpHelperResponse response)
    {
        if (success)
        {
            Debug.Log("Alex---> 登录成功");
            Singleton<APIHelper>.Instance.Authenticate(OnAuthenticateHandler);
        }
    }

    private void OnAuthenticateHandler(bool success, string error, object data, HttpHelperRequest request, HttpHelperResponse response)
    {
        if (success)
        {
            Debug.Log("Alex---> 认证成功!获取栏目信息");
            Singleton<APIHelper>.Instance.GetVRChannelSequence(OnGetChannelSequenceHandler);
        }
    }
    private void OnGetChannelSequenceHandler(bool success, string error, object data, HttpHelperRequest request, HttpHelperResponse response)
    {
        if (success)
        {
            mMainChannelBar.InitChannelListData(data as List<VRChannelListItemRespVo>);
        }
    }

    /// <summary>
    /// Records the selected main channel and resets paging and the retry counter. Only index 0,
    /// index 1 and the last index request their sub-channel list here, so the initially centred
    /// template and its two neighbours are built first. Other slots are requested by
    /// SwitchAndChangeTemplate when they become centred or adjacent; with 8 channels, indices 0, 1
    /// and 7 are requested.
    /// </summary>
    private void SwitchMainChannelHandler(int index, VRChannelListItemRespVo obj)
    {

        Debug.Log("Alex--->切换一级频道index= " + index + "频道ID=" + obj.id + " 频道名称=" + obj.name);
        MainChannelData = obj;
        Global.Instance.MainChannelData = obj;

        curPageIndex = 1;
        curSubChannelId = obj.id;
        subCount = 0;

        // Allocated only while the array is empty, so its size stays at the totalChannelItems
        // value of that moment, and index must be below it.
        if (m_firstChannelItemDataList.Length < 1)
        {
            m_firstChannelItemDataList = new VRChannelListItemRespVo[Global.Instance.totalChannelItems];
        }
        m_firstChannelItemDataList[index] = obj;
        if (index == 0 || index == 1 || index == Global.Instance.totalChannelItems-1)
        {
            Singleton<APIHelper>.Instance.VRContentList(obj.id, OnGetSubChannelListDataHandler, index);
        }
    }

    /// <summary>
    /// Staggers a sub-channel request by half a second per index; index 3 waits 1.5 s.
    /// </summary>
    IEnumerator DelayRequestVRContentList(string objID, int index)
    {
        yield return new WaitForSeconds(index*0.5f);
        Singleton<APIHelper>.Instance.VRContentList(objID, OnGetSubChannelListDataHandler, index);
    }

    /// <summary>
    /// Set to true seven seconds after CustomTimer starts; nothing here resets it to false.
    /// </summary>
    public bool canChangeChannel;
    IEnumerator CustomTimer()
    {
        yield return new WaitForSeconds(7);
        canChangeChannel = true;
    }

    /// <summary>
    /// Builds the template for one main channel from its sub-channel nodes and places it in its
    /// initial carousel slot. The first node picks the prefab: its layoutType selects the Resources
    /// path Template/template_&lt;layoutType&gt;. The object is named
    /// template_&lt;layoutType&gt;_&lt;index&gt;, so SwitchSubChannelHandler can later find it with
    /// GameObject.Find and read the layout back out of the name. The response must hold at least
    /// one node, since element 0 is read unchecked.
    /// </summary>
    private void OnGetSubChannelListDataHandler(bool success, string error, object data, HttpHelperRequest request, HttpHelperResponse response, int index)
    {
        if (success)
        {
            LitJson.JsonData SwichJson = JsonMapper.ToObject(response.text);
            SubChannelDataString = response.text;

            m_NodesDataList = data as List<VRContentListSubNodesItemRespVo>;
            foreach (var item in m_NodesDataList)
            {
                m_AllNodesDataList.Add(item);
            }
            Debug.Log("Alex---> 获取二级频道信息: " + m_NodesDataList[0].categoryName +" 样式 = " + m_NodesDataList[0].layoutType);
            // Any layout not containing "90" falls back to "901". The node object itself is
            // changed, so later lookups see the fallback too.
            if (!m_NodesDataList[0].layoutType.Contains("90"))
            {
                m_NodesDataList[0].layoutType = "901";
            }

            GameObject template = Instantiate(Resources.Load("Template/template_" + m_NodesDataList[0].layoutType)) as GameObject;

            template.transform.SetParent(mTempleteManager.transform);
            template.transform.localScale = Vector3.one;

            mTempleteList[index] = template;

            // Children are picked by position in the prefab hierarchy: child 0 is the poster panel
            // and child 1 the regular left panel.
            m_LeftPosterPanel = template.transform.GetChild(0).gameObject;
            GameObject m_LeftPanel= template.transform.GetChild(1).gameObject;

            // For this one category name the poster panel is shown, and the left panel is hidden
            // and made unclickable: its CanvasGroup gets alpha 0 and no raycasts, and every
            // BoxCollider under it is disabled. The colliders are handled separately because
            // CanvasGroup settings do not stop physics raycasts.
            if (m_NodesDataList[0].categoryName == "重磅推荐")
            {
                m_LeftPosterPanel.SetActive(true);

                CanvasGroup group = template.transform.GetChild(1).GetComponent<CanvasGroup>();
                group.alpha = 0;
                group.blocksRaycasts = false;

                foreach (var item in m_LeftPanel.GetComponentsInChildren<BoxCollider>())
                {
                    if (item != null)
                    {
                        item.enabled = false;
                    }
                }
            }

            template.name = "template_" + m_NodesDataList[0].layoutType + "_" + index.ToString();
            Debug.Log("Alex---> CurrentIndex = " + index + "TotalItems = " + Global.Instance.totalChannelItems);
            
            // Initial placement: the last index goes to the left slot and index 0 to the centre at
            // full opacity. Other indices go right or left at multiples of the slot spacing,
            // scaled to 0.8 and half transparent. E.g. with 8 channels, index 1 lands at x = 1240,
            // while index 5 (greater than 8 / 2 = 4) lands at x = -1710 * 3 = -5130.
            if (index == Global.Instance.totalChannelItems - 1)
            {
                mTempleteList[index].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-1710, 0, 100);
                mTempleteList[index].transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                Debug.Log("00000000000000000000"+ mTempleteList[index].name);
                mTempleteList[index].GetComponent<CanvasGroup>().alpha = 0.5f;
                mTempleteList[index].transform.GetComponentInChildren<SubChannelNaviListBar>().GetComponent<RectTransform>().anchoredPosition3D = new Vector3(247, 10, 194);

                Debug.LogError("KL ——————————————————> 生成：" + template.name + "  设置层级为2");
                // Sibling order sets draw order among the template manager's children.
                template.transform.SetSiblingIndex(2);
            }
            else if (index == 0)
            {
                mTempleteList[index].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
                mTempleteList[index].GetComponent<CanvasGroup>().alpha = 1;
            }
            else if (index > Global.Instance.totalChannelItems / 2)
            {
                mTempleteList[index].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-1710 * (Global.Instance.totalChannelItems - index), 0, 100);
                mTempleteList[index].transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                mTempleteList[index].GetComponent<CanvasGroup>().alpha = 0.5f;
                mTempleteList[index].transform.GetComponentInChildren<SubChannelNaviListBar>().GetComponent<RectTransform>().anchoredPosition3D = new Vector3(247, 10, 194);
            }
            else
            {
                mTempleteList[index].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1240*index, 0, 100);
                mTempleteList[index].transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                mTempleteList[index].GetComponent<CanvasGroup>().alpha = 0.5f;
                mTempleteList[index].transform.GetComponentInChildren<SubChannelNaviListBar>().GetComponent<RectTransform>().anchoredPosition3D = new Vector3(247, 10, 194);
            }
            Debug.Log("Alex---> CurrentIndex = " + index +" anchoredPosition3D = "+ mTempleteList[index].transform.GetComponent<RectTransform>().anchoredPosition3D);

            // The centred template cannot be recast onto itself, so its recast button and
            // CanvasGroup input are turned off. Side templates keep them, so OnPageHandler can
            // trigger them.
            if (index == 0)
            {
                mTempleteList[index].transform.GetComponent<ContentTemplate>().recastBtn.enabled = false;
                mTempleteList[index].transform.GetComponent<ContentTemplate>().group.blocksRaycasts = false;
                mTempleteList[index].transform.GetComponent<ContentTemplate>().group.interactable = false;
            }

            // Fills the template with the first node before the sub-channel bar is initialised;
            // later selections on the bar come back through the same handler.
            SwitchSubChannelHandler(index, m_NodesDataList[0],template.name);

            SubChannelNaviListBar subNavListBar = template.transform.GetComponentInChildren<SubChannelNaviListBar>();
            subNavListBar.InitSubChannel(index, m_NodesDataList);
            subNavListBar.OnSelectHandler += SwitchSubChannelHandler;
            if (m_LeftPosterPanel.activeSelf)
            {
                // When the poster panel is active, the whole node list is also handed to
                // HotAlbumManager.
                HotAlbumManager.OnSelectHandler(m_NodesDataList);
            }
        }
        else
        {
            Debug.LogError("KL ————————————> 获取 二级频道信息 出错: " + response.message);

            // Only timeout failures are retried, and only while a main channel is selected and
            // subCount is at most 3. Each retry raises subCount, and the counter is shared across
            // indices.
            if (response.message.Contains("timeout") &&!string.IsNullOrEmpty(curSubChannelId)&& subCount <= 3)
            {
                StartCoroutine(AgainInitSubChannelListData(index));
            }
        }
    }

    /// <summary>
    /// Re-issues the request with the id stored for that index, so SwitchMainChannelHandler must
    /// already have recorded it.
    /// </summary>
    private IEnumerator AgainInitSubChannelListData(int index)
    {
        yield return new WaitForSeconds(0.1f);
        Debug.LogError("KL ————————————> 获取 二级频道信息 刷新: " + m_firstChannelItemDataList[index].id);
        subCount++;
        Singleton<APIHelper>.Instance.VRContentList(m_firstChannelItemDataList[index].id, OnGetSubChannelListDataHandler, index);
    }

    /// <summary>
    /// Shows a sub-channel inside the template named ObjName. The node is looked up in
    /// m_AllNodesDataList by categoryId; the loop does not stop at the first hit, so with duplicate
    /// ids the last match wins. If the template name already contains the node's layout, the
    /// template manager just re-initialises it. Otherwise the thumbnail block is swapped for the
    /// prefab of the new layout and the template is renamed.
    /// </summary>
    private void SwitchSubChannelHandler(int index, VRContentListSubNodesItemRespVo data,string ObjName="")
    {
        curPageIndex = 1;
        Debug.Log("Sam--->切换二级频道index= " + index + "频道ID=" + data.categoryId + " 频道名称=" + data.categoryName + " 频道样式=" + data.layoutType + "节点名称 = " + ObjName);
        SubChannelData = null;

        // Same "90" fallback as in the builders, so the layout compared against the name is the
        // one a template would have been built with.
        if (!data.layoutType.Contains("90"))
        {
            data.layoutType = "901";
        }

        foreach (var item in m_AllNodesDataList)
        {
            if (item.categoryId == data.categoryId)
            {
                SubChannelData = item;
            }
        }

        if (SubChannelData!=null&&ObjName.Contains(data.layoutType))
        {
            mTempleteManager.InitTemplate(index, SubChannelData, ObjName);
        }
        else
        {
            // Example: ObjName template_901_3 splits into template, 901 and 3, so child
            // ContentThumbItem_901 is removed; for a new layout L, ContentThumbItem_L is created
            // and the parent is renamed template_L_3. GameObject.Find searches the whole scene by
            // name, so the index suffix keeps template names distinct.
            Transform parentTransform = GameObject.Find(ObjName).transform;
            string[] names = System.Text.RegularExpressions.Regex.Split(ObjName, "_",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            string tempString = "ContentThumbItem_" + names[1];
            Debug.Log("Alex---> tempString = "+ tempString);
            // DestroyImmediate removes the old block within this call rather than at the end of
            // the frame, so it no longer holds a sibling slot when the replacement is inserted at
            // index 3.
            DestroyImmediate(parentTransform.Find(tempString).gameObject);
            GameObject queryResultTemp = Instantiate(Resources.Load("Template/ContentThumbItem_" + data.layoutType)) as GameObject;
            queryResultTemp.transform.SetParent(parentTransform);
            queryResultTemp.transform.localScale = Vector3.one;
            queryResultTemp.transform.localPosition = Vector3.zero;
            queryResultTemp.transform.SetSiblingIndex(3);
            queryResultTemp.name = "ContentThumbItem_" + data.layoutType;
            parentTransform.name = "template_" + data.layoutType + "_" + index.ToString();
            Debug.Log("Alex---> Change Template = " + queryResultTemp.name);
            mTempleteManager.InitTemplate(index, SubChannelData, parentTransform.name);
        }
    }

    /// <summary>
    /// Moves the current template to the last sibling position so it is drawn above the others.
    /// Paging is computed half a second later, from whatever the template and list bar hold at that
    /// moment.
    /// </summary>
    public void SetCurrentContentTemplatePage(SubChannelNaviListBar currentListBar)
    {
        Singleton<ContentTemplateManager>.Instance.currentTemplate.transform.SetAsLastSibling();
        StartCoroutine(DelaySetCurrentContentTemplatePage(currentListBar));
    }

    IEnumerator DelaySetCurrentContentTemplatePage(SubChannelNaviListBar currentListBar)
    {
        yield return new WaitForSeconds(0.5f);
        perPageCount = mTempleteManager.currentTemplate.Count;
        // Page count is the total item count divided by the items per template page, rounded up;
        // e.g. vodTotal 20 with 6 items per page gives ceil(3.33) = 4 pages.
        maxPageCount = Mathf.CeilToInt((float)currentListBar.CurrentChannelData.vodTotal / (float)(mTempleteManager.currentTemplate.Count));
        maxPageCount = Mathf.CeilToInt((float)currentListBar.CurrentChannelData.vodTotal / (float) perPageCount);
        Debug.Log("Alex---> 翻页  vodTotal: "+ currentListBar.CurrentChannelData.vodTotal + "  maxPageCount: "+ maxPageCount + "  perPageCount: " + perPageCount);
        // The page index is taken from the list bar, so returning to a template restores the page
        // it was on.
        SetPage(currentListBar.currentPageIndex);
        foreach (var mVod in mTempleteManager.currentTemplate.mVodUIList)
        {
            mVod.Enable_PlayAndCollect(true);
        }
    }
    /// <summary>
    /// Steps back one page, never below 1, and requests new content only when the page actually
    /// changes: page 3 goes to 2, and page 1 does nothing. The starting page is read from the
    /// current list bar, not from curPageIndex.
    /// </summary>
    public void OnPagePrevHandler()
    {
        curPageIndex = Global.Instance.CurrentSubChannelListBar.currentPageIndex;
        int page = curPageIndex-1<=1 ? 1 : curPageIndex-1;
        if (page != curPageIndex)
        {
            curPageIndex = page;
            Debug.Log("上一页" + curPageIndex);
            SetPage(curPageIndex);
            GetPageChangeContentList();
        }
    }

    /// <summary>
    /// Steps forward one page, capped at maxPageCount. With 4 pages, page 3 goes to 4, and page 4
    /// stays put without a request.
    /// </summary>
    public void OnPageNextHandler()
    {
        curPageIndex = Global.Instance.CurrentSubChannelListBar.currentPageIndex;
        int page = (curPageIndex+1) >= maxPageCount ? maxPageCount : curPageIndex+1;
        if (page != curPageIndex)
        {
            curPageIndex = page;
            Debug.Log("下一页" + curPageIndex);
            SetPage(curPageIndex);
            GetPageChangeContentList();
        }
    }

    /// <summary>
    /// Requests one page of items for the current sub-channel. The offset is zero-based, so page 3
    /// with 6 items per page asks for items starting at 12.
    /// </summary>
    public void GetPageChangeContentList()
    {
        int offset = (curPageIndex - 1) * perPageCount;

        Singleton<APIHelper>.Instance.VRRefreshVodList(Global.Instance.CurrentSubChannelListBar.CurrentChannelData.categoryId, offset, perPageCount, OnRefreshPageContentDataHandler);
    }

    /// <summary>
    /// Only a successful response updates the template. A failed page request leaves the old items
    /// shown, while SetPage has already changed the page label.
    /// </summary>
    private void OnRefreshPageContentDataHandler(bool success, string error, object data, HttpHelperRequest request, HttpHelperResponse response)
    {
        if (success)
        {
            Debug.Log("刷新内容页面数据成功===" + response.text);
            FreshChannelData = data as VRRefreshVodListRespVo;
            mTempleteManager.FreshTemplate(FreshChannelData);
        }
    }

    /// <summary>
    /// Collapses the sub-channel panel of the first template when its navigation is on page 1 at
    /// item 0.
    /// </summary>
    private void OnSubChannelStatus(int curNavPageIndex,int CurrentIndex)
    {
        Debug.Log("Alex---> OnSubChannelStatus = " + curNavPageIndex + " CurrentIndex = " + CurrentIndex);
        if (curNavPageIndex==1&& CurrentIndex==0)
        {
            mTempleteList[0].transform.GetComponentInChildren<SubChannelNaviListBar>().SetSubChannelPanelStatus(false);
        }
    }

    /// <summary>
    /// Stores the page number both here and in the current list bar. The arrows and label are
    /// hidden when there is one page or none, and the label reads current/max, e.g. 2/4.
    /// </summary>
    private void SetPage(int currentPageIndex)
    {
        Debug.Log("Alex---> SetPage current Template PageI ndex = " + currentPageIndex + " max Template Page Count = "+ maxPageCount);
        curPageIndex = currentPageIndex;
        Global.Instance.CurrentSubChannelListBar.currentPageIndex = currentPageIndex;
        if (maxPageCount <= 1)
        {
            pageTxt.gameObject.SetActive(false);
            pagePrevBtn.gameObject.SetActive(false);
            pageNextBtn.gameObject.SetActive(false);
        }
        else
        {
            pageTxt .gameObject.SetActive(true);
            pagePrevBtn.gameObject.SetActive(true);
            pageNextBtn.gameObject.SetActive(true);
        }
        pageTxt.text = curPageIndex + "/" + maxPageCount;
    }

    //外跳VIP推荐栏目
    public void JumpOrderChannel(string vipChannelId,string tvCategoryId)
    {
        Debug.Log("Sam---> JumpOrderChannel = " + vipChannelId+"tvCategoryId = "+ tvCategoryId);
        mMainChannelBar.JumpChannel(vipChannelId, tvCategoryId);
    }

    /// <summary>
    /// 切换频道
    /// </summary>
    public void SwitchAndChangeTemplateOld(int index, string tvCategoryId = "", string pageType = "")
    {
        // Signed distance from the previously centred index. The loop below uses it to move each
        // template to where the template channelInterval slots behind it currently sits.
        int channelInterval = index - currentIndex;
        currentIndex = index;
        Debug.Log("Alex---> SwitchAndChangeTemplate " + index + " interval = " + channelInterval);
        int curLRIndex;
        // For carousels under 12 channels, particular jump distances first move specific templates
        // to fixed far offsets, and the following tweens start from there. Afterwards, a neighbour
        // of the centred template is pulled to its side if it sits on the opposite side of zero.
        if (Global.Instance.totalChannelItems < 12)
        {
            if (channelInterval == -4)
            {
                Debug.Log("111111111111111111");
                if ((currentIndex - 1) < 0)
                {
                    curLRIndex = Global.Instance.totalChannelItems - 1;
                }
                else
                {
                    curLRIndex = currentIndex - 1;
                }
                mTempleteList[currentIndex].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-6640, 0, 0);
                mTempleteList[curLRIndex].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-8300, 0, 0);
            }
            else if (channelInterval == 4)
            {
                Debug.Log("22222222222222222");
                if ((currentIndex + 1) > Global.Instance.totalChannelItems - 1)
                {
                    curLRIndex = 0;
                }
                else
                {
                    curLRIndex = currentIndex + 1;
                }
                mTempleteList[currentIndex].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(4920, 0, 0);
                mTempleteList[curLRIndex].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(6150, 0, 0);
            }
            else if (currentIndex == 9 && channelInterval == 5)
            {
                Debug.Log("333333333333333333333");
                mTempleteList[9].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-8300, 0, 0);
                mTempleteList[8].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-9960, 0, 0);
            }
            else if (channelInterval == 5)
            {
                Debug.Log("44444444444444444444444");
                mTempleteList[5].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(6150, 0, 0);
                mTempleteList[6].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(7380, 0, 0);
            }
            else if (currentIndex == 0 && channelInterval == -5)
            {
                Debug.Log("5555555555555555555555555");
                mTempleteList[0].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(6150, 0, 0);
                mTempleteList[1].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(7380, 0, 0);
            }
            else if (currentIndex == 4 && channelInterval == -5)
            {
                Debug.Log("6666666666666666666666666");
                mTempleteList[5].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-6640, 0, 0);
                mTempleteList[4].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-8300, 0, 0);
                mTempleteList[3].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-9960, 0, 0);
            }
            int leftIndex;
            int rightIndex;
            if ((currentIndex + 1) > Global.Instance.totalChannelItems - 1)
            {
                rightIndex = 0;
            }
            else
            {
                rightIndex = currentIndex + 1;
            }
            if ((currentIndex - 1) < 0)
            {
                leftIndex = Global.Instance.totalChannelItems - 1;
            }
            else
            {
                leftIndex = currentIndex - 1;
            }
            Vector3 curPos = mTempleteList[currentIndex].GetComponent<RectTransform>().anchoredPosition3D;
            Vector3 leftPos = mTempleteList[leftIndex].GetComponent<RectTransform>().anchoredPosition3D;
            Vector3 rightPos = mTempleteList[rightIndex].GetComponent<RectTransform>().anchoredPosition3D;
            // If the centred template is right of zero but its right neighbour is left of zero,
            // the neighbour is placed 1375 units further right; e.g. a current x of 4920 puts it
            // at 6295. The left case mirrors this with 1850.
            if (curPos.x > 0 && rightPos.x < 0)
            {
                mTempleteList[rightIndex].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(curPos.x + 1375, 0, 0);
            }
            if (curPos.x < 0 && leftPos.x > 0)
            {
                mTempleteList[leftIndex].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(curPos.x - 1850, 0, 0);
            }

        }


        // Visits every slot once, starting at index and wrapping. realIndex is tempIndex shifted
        // back by channelInterval modulo the array length. With 8 slots, index 2 and interval 1: i
        // = 0 gives tempIndex 2 and realIndex 1, so template 2 tweens to the position template 1
        // held.
        for (int i = 0; i < mTempleteList.Length; i++)
        {
            int tempIndex;
            if ((index + i) > mTempleteList.Length - 1)
            {
                tempIndex = (index + i) - mTempleteList.Length;
            }
            else
            {
                tempIndex = index + i;
            }
            int realIndex;
            if ((tempIndex - channelInterval) < 0)
            {
                realIndex = tempIndex - channelInterval + mTempleteList.Length;
            }
            else if ((tempIndex - channelInterval) > (mTempleteList.Length - 1))
            {
                realIndex = tempIndex - channelInterval - mTempleteList.Length;
            }
            else
            {
                realIndex = tempIndex - channelInterval;
            }

            Vector3 targetPos = mTempleteList[realIndex].GetComponent<RectTransform>().anchoredPosition3D;
            mTempleteList[tempIndex].GetComponent<RectTransform>().DOAnchorPos3D(targetPos, animationSpeed).SetEase(Ease.OutExpo);

            // Templates within one slot of the centre stay active, including across the wrap (a
            // distance greater than length minus 2, e.g. 7 with 8 slots); all others are hidden.
            if ((Math.Abs(tempIndex - currentIndex) < 2) || Math.Abs(tempIndex - currentIndex) > mTempleteList.Length - 2)
            {

                mTempleteList[tempIndex].gameObject.SetActive(true);
                Debug.Log("Alex---> ShowTemolateName = " + mTempleteList[tempIndex].gameObject.name);
                SubChannelNaviListBar subNavListBar = mTempleteList[tempIndex].transform.GetComponentInChildren<SubChannelNaviListBar>();
                // Side templates fade to half opacity, shrink to 0.8 and show their BGButton with
                // the sub-channel scroll view faded out. The centred one does the reverse and
                // becomes the current template in Global and ContentTemplateManager.
                if (tempIndex != index)
                {
                    mTempleteList[tempIndex].GetComponent<CanvasGroup>().DOFade(0.5f, animationSpeed).SetEase(Ease.Linear);
                    mTempleteList[tempIndex].transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), animationSpeed);
                    subNavListBar.transform.Find("ScrollView").GetComponent<CanvasGroup>().DOFade(0, animationSpeed).SetEase(Ease.Linear);
                    subNavListBar.transform.Find("BGButton").gameObject.SetActive(true);
                    subNavListBar.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(200, 10, 194);
                    if (tempIndex == 0)
                    {
                        mTempleteList[tempIndex].transform.GetChild(0).GetComponent<CanvasGroup>().DOFade(0, animationSpeed).SetEase(Ease.Linear);
                    }
                }
                else
                {
                    mTempleteList[tempIndex].GetComponent<CanvasGroup>().DOFade(1f, animationSpeed).SetEase(Ease.Linear);
                    mTempleteList[tempIndex].transform.DOScale(Vector3.one, animationSpeed);
                    subNavListBar.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-200, 10, -70);
                    subNavListBar.transform.Find("ScrollView").GetComponent<CanvasGroup>().DOFade(1, animationSpeed).SetEase(Ease.Linear);
                    subNavListBar.transform.Find("BGButton").gameObject.SetActive(false);
                    if (tempIndex == 0)
                    {
                        mTempleteList[tempIndex].transform.GetChild(0).GetComponent<CanvasGroup>().DOFade(1, animationSpeed).SetEase(Ease.Linear);
                    }

                    Global.Instance.CurrentSubChannelListBar = subNavListBar;
                    Singleton<ContentTemplateManager>.Instance.currentTemplate = mTempleteList[tempIndex].GetComponent<ContentTemplate>();
                    Global.Instance.oldTemplateIndex = tempIndex;
                    SetCurrentContentTemplatePage(subNavListBar);
                }

                // On first show with no requested category, the first sub-channel item is
                // selected; otherwise the bar jumps to the sub-channel matching tvCategoryId.
                if (subNavListBar.CurrentIndex == 0 && subNavListBar.isInitItem == false && tvCategoryId == "")
                {
                    subNavListBar.mChannelItemListUI[subNavListBar.CurrentIndex].Selected = true;
                    subNavListBar.isInitItem = true;
                }
                else if (subNavListBar)
                    for (int j = 0; j < subNavListBar.mChannelItemListData.Count; j++)
                    {
                        if (subNavListBar.mChannelItemListData[j].categoryId == tvCategoryId)
                        {
                            Debug.Log("KL ——————> 跳转二级栏目: " + subNavListBar.mChannelItemListData[j].categoryName);
                            Debug.Log("KL ——————> 二级栏目 索引: " + j);
                            subNavListBar.isInitItem = true;
                            subNavListBar.JumpSubChannel(tvCategoryId);
                        }
                    }
            }
            else
            {
                mTempleteList[tempIndex].gameObject.SetActive(false);
             
            }
            // Same recast rule as the builders: disabled on the centred template and enabled on
            // every other one.
            if (tempIndex == currentIndex)
            {
                mTempleteList[tempIndex].transform.GetComponent<ContentTemplate>().recastBtn.enabled = false;
                mTempleteList[tempIndex].transform.GetComponent<ContentTemplate>().group.blocksRaycasts = false;
                mTempleteList[tempIndex].transform.GetComponent<ContentTemplate>().group.interactable = false;
            }
            else
            {
                mTempleteList[tempIndex].transform.GetComponent<ContentTemplate>().recastBtn.enabled = true;
                mTempleteList[tempIndex].transform.GetComponent<ContentTemplate>().group.blocksRaycasts = true;
                mTempleteList[tempIndex].transform.GetComponent<ContentTemplate>().group.interactable = true;
            }
        }
    }


    /// <summary>
    /// Direction of the latest switch: positive slides templates in from the right, negative from
    /// the left, and zero moves none. It is a field because OnUpdateSubChannelListDataHandler
    /// positions templates that arrive after the switch.
    /// </summary>
    private int channelInterval;
    string tempTvCategoryId;
    /// <summary>
    /// Centres the template at index and makes sure it and its two wrapped neighbours exist. Built
    /// slots are activated and slid into place at once; missing ones are requested and positioned
    /// when their response arrives. tvCategoryId is kept in tempTvCategoryId, so a centred template
    /// that arrives late can still jump to that sub-channel.
    /// </summary>
    public void SwitchAndChangeTemplate(int index, string tvCategoryId = "", string pageType = "")
    {
        Debug.Log("Sam---------------------------------------------------SwitchAndChangeTemplate  "+index);
        tempTvCategoryId = tvCategoryId;
        int leftIndex;
        int rightIndex;

        // Hides every built template except the two direct neighbours by raw index. The target
        // itself is hidden here and re-activated below, and at the ends the wrapped neighbour is
        // likewise re-activated by the later blocks.
        for (int i = 0; i < mTempleteList.Length; i++)
        {
            if (mTempleteList[i] != null && i != index + 1 && i != index - 1)
            {
                mTempleteList[i].SetActive(false);
            }
        }
        channelInterval = index - currentIndex;
        // A wrap from the first to the last channel counts as a leftward move and a wrap from last
        // to first as rightward, instead of the large raw difference; e.g. with 8 channels, going
        // from 7 to 0 gives 1 rather than -7. An explicit NextPage or PrePage overrides both.
        if (currentIndex == 0 && index == Global.Instance.totalChannelItems - 1)
        {
            channelInterval = -Global.Instance.totalChannelItems;
        }
        if (currentIndex == Global.Instance.totalChannelItems - 1 && index == 0)
        {
            channelInterval = 1;
        }
        if (pageType == "NextPage")
        {
            channelInterval = 1;
        }
        else if (pageType == "PrePage")
        {
            channelInterval = -1;
        }
        currentIndex = index;
        leftIndex = index - 1;
        if ((index - 1) < 0)
        {
            leftIndex = Global.Instance.totalChannelItems - 1;
        }
        rightIndex = index + 1;
        if ((index + 1) == Global.Instance.totalChannelItems)
        {
            rightIndex = 0;
        }
        // A missing template is requested, and OnUpdateSubChannelListDataHandler handles its
        // position and selection. An existing one slides immediately, and the coroutine's
        // selection step resumes after its yield rather than within this call.
        if (mTempleteList[index] == null)
        {
            Singleton<APIHelper>.Instance.VRContentList(m_firstChannelItemDataList[index].id, OnUpdateSubChannelListDataHandler, index);
        }
        else
        {
            mTempleteList[index].SetActive(true);
            UpdateContentsPos(index);
            StartCoroutine(CustomTimerUpdateSubChannelNaviListBar(index,tvCategoryId, 0));
        }

        // Neighbours are handled the same way but get no sub-channel selection step.
        if (mTempleteList[rightIndex] == null)
        {
            Singleton<APIHelper>.Instance.VRContentList(m_firstChannelItemDataList[rightIndex].id, OnUpdateSubChannelListDataHandler, rightIndex);
        }
        else
        {
            mTempleteList[rightIndex].SetActive(true);
            UpdateContentsPos(rightIndex);
        }

        if (mTempleteList[leftIndex] == null)
        {
            Singleton<APIHelper>.Instance.VRContentList(m_firstChannelItemDataList[leftIndex].id, OnUpdateSubChannelListDataHandler, leftIndex);
        }
        else
        {
            mTempleteList[leftIndex].SetActive(true);
            UpdateContentsPos(leftIndex);
        }
    }


    /// <summary>
    /// After the delay, selects the first sub-channel item when the bar is at item 0, not yet
    /// initialised, and no category was requested. Otherwise it jumps to the item whose categoryId
    /// equals tvCategoryId, if one exists.
    /// </summary>
    IEnumerator CustomTimerUpdateSubChannelNaviListBar(int index, string tvCategoryId, float time)
    {
        Debug.Log("KL ————————————————>  二级栏目  跳转  B");
        yield return new WaitForSeconds(time);
        Debug.Log("Alex---> UpdateSubChannelNaviListBar tvCategoryId = "+ tvCategoryId);
        
        SubChannelNaviListBar subNavListBar = mTempleteList[index].transform.GetComponentInChildren<SubChannelNaviListBar>();
        if (subNavListBar.CurrentIndex == 0&&!subNavListBar.isInitItem&&tvCategoryId=="")
        {
            subNavListBar.mChannelItemListUI[subNavListBar.CurrentIndex].Selected = true;
            subNavListBar.isInitItem = true;
        }else if (subNavListBar)
            for (int j = 0; j < subNavListBar.mChannelItemListData.Count; j++)
            {
                if (subNavListBar.mChannelItemListData[j].categoryId == tvCategoryId)
                {
                    Debug.Log("KL ——————> 跳转二级栏目: " + subNavListBar.mChannelItemListData[j].categoryName);
                    Debug.Log("KL ——————> 二级栏目 索引: " + j);
                    subNavListBar.isInitItem = true;
                    subNavListBar.JumpSubChannel(tvCategoryId);
                }
            }
    }

    /// <summary>
    /// Builds a template requested by SwitchAndChangeTemplate. If the slot was filled in the
    /// meantime the response is dropped, so duplicate requests for one index create only one
    /// template. Unlike the initial builder, it positions through UpdateContentsPos with the
    /// current channelInterval and skips the poster-panel handling.
    /// </summary>
    private void OnUpdateSubChannelListDataHandler(bool success, string error, object data, HttpHelperRequest request, HttpHelperResponse response, int index)
    {
        if (success && mTempleteList[index] != null)
        {
            return;   //该位置的模板已由先前的请求生成
        }
        if (success)
        {
            Debug.LogError("KL ########################——————> 创建频道  成功");
            LitJson.JsonData SwichJson = JsonMapper.ToObject(response.text);
            SubChannelDataString = response.text;

            m_NodesDataList = data as List<VRContentListSubNodesItemRespVo>;
            foreach (var item in m_NodesDataList)
            {
                m_AllNodesDataList.Add(item);
            }
            Debug.Log("Alex---> OnUpdateSubChannelListDataHandler: " + m_NodesDataList[0].categoryName+ " 样式 = " + m_NodesDataList[0].layoutType);
            if (!m_NodesDataList[0].layoutType.Contains("90"))
            {
                m_NodesDataList[0].layoutType = "901";
            }
            GameObject template = Instantiate(Resources.Load("Template/template_" + m_NodesDataList[0].layoutType)) as GameObject;
            template.transform.SetParent(mTempleteManager.transform);
            template.transform.localScale = Vector3.one;
            mTempleteList[index] = template;
            template.name = "template_" + m_NodesDataList[0].layoutType + "_" + index.ToString();
            mTempleteList[index].SetActive(true);

            UpdateContentsPos(index);
            
            SwitchSubChannelHandler(index, m_NodesDataList[0], template.name);
            SubChannelNaviListBar subNavListBar = template.transform.GetComponentInChildren<SubChannelNaviListBar>();
            subNavListBar.InitSubChannel(index, m_NodesDataList);
            subNavListBar.OnSelectHandler += SwitchSubChannelHandler;


            // Jumps only if this index is still the centred one when the response arrives.
            if (currentIndex == index && !string.IsNullOrEmpty(tempTvCategoryId))
            {
                Debug.LogError("KL ————————————————>  二级栏目  跳转  A");
                subNavListBar.JumpSubChannel(tempTvCategoryId);
            }
        }
        else
        {
            Debug.LogError("KL ########################——————> 创建频道  失败");
        }
    }

    /// <summary>
    /// Snaps the template at index to a start slot and tweens it to its target by the sign of
    /// channelInterval, then styles it as centred or side. Moving right (interval &gt; 0): the new
    /// centre comes from right1Pos, the right neighbour moves from right2Pos to right1Pos, and the
    /// left neighbour from the centre to left1Pos. Moving left mirrors this with left1Pos and
    /// left2Pos. With interval 0 nothing moves; only the role styling is applied.
    /// </summary>
    private void UpdateContentsPos(int index)
    {
        if (channelInterval > 0)
        {
            Debug.Log("Alex---> channelInterval > 0 index = "+ index);
            if (index == currentIndex)
            {
                mTempleteList[index].GetComponent<RectTransform>().anchoredPosition3D = right1Pos;
                mTempleteList[index].GetComponent<RectTransform>().DOAnchorPos3D(centerPos, animationSpeed).SetEase(Ease.OutExpo);
            }
            else if (index == (currentIndex + 1) || (index == 0 && currentIndex == Global.Instance.totalChannelItems - 1))
            {
                mTempleteList[index].GetComponent<RectTransform>().anchoredPosition3D = right2Pos;
                mTempleteList[index].GetComponent<RectTransform>().DOAnchorPos3D(right1Pos, animationSpeed).SetEase(Ease.OutExpo);
            }
            else if (index == (currentIndex - 1) || index == Global.Instance.totalChannelItems - 1)
            {
                mTempleteList[index].GetComponent<RectTransform>().anchoredPosition3D = centerPos;
                mTempleteList[index].GetComponent<RectTransform>().DOAnchorPos3D(left1Pos, animationSpeed).SetEase(Ease.OutExpo);
            }
        }
        if (channelInterval < 0)
        {
            Debug.Log("Alex---> channelInterval < 0 index = " + index);
            if (index == currentIndex)
            {
                mTempleteList[index].GetComponent<RectTransform>().anchoredPosition3D = left1Pos;
                mTempleteList[index].GetComponent<RectTransform>().DOAnchorPos3D(centerPos, animationSpeed).SetEase(Ease.OutExpo);
            }
            else if (index == (currentIndex + 1) || (index == 0 && currentIndex == Global.Instance.totalChannelItems - 1))
            {
                mTempleteList[index].GetComponent<RectTransform>().anchoredPosition3D = centerPos;
                mTempleteList[index].GetComponent<RectTransform>().DOAnchorPos3D(right1Pos, animationSpeed).SetEase(Ease.OutExpo);
            }
            else if (index == (currentIndex - 1) || (index == Global.Instance.totalChannelItems - 1 && currentIndex == 0))
            {
                mTempleteList[index].GetComponent<RectTransform>().anchoredPosition3D = left2Pos;
                mTempleteList[index].GetComponent<RectTransform>().DOAnchorPos3D(left1Pos, animationSpeed).SetEase(Ease.OutExpo);
            }
        }

        SubChannelNaviListBar subNavListBar = mTempleteList[index].transform.GetComponentInChildren<SubChannelNaviListBar>();
          
        Debug.Log("Sam------------------------UpdateContentsPos   index=" + index+"   currentindex="+ currentIndex);
        // The centred template gets play/collect enabled, full opacity and scale, and its scroll
        // view shown, and it becomes the current template in Global and ContentTemplateManager.
        // isInitItem is set here, before the selection coroutine checks it.
        if (index == currentIndex)
        {
            mTempleteList[index].transform.GetComponent<ContentTemplate>().recastBtn.enabled = false;
            mTempleteList[index].transform.GetComponent<ContentTemplate>().group.blocksRaycasts = false;
            mTempleteList[index].transform.GetComponent<ContentTemplate>().group.interactable = false;
            foreach (var item in mTempleteList[index].transform.GetComponent<ContentTemplate>().mVodUIList)
            {
                item.Enable_PlayAndCollect(true);
            }
            mTempleteList[index].GetComponent<CanvasGroup>().DOFade(1, animationSpeed).SetEase(Ease.Linear);
            mTempleteList[index].transform.DOScale(Vector3.one, animationSpeed);
            subNavListBar.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-200, 10, -70);
            subNavListBar.transform.Find("ScrollView").GetComponent<CanvasGroup>().DOFade(1, animationSpeed).SetEase(Ease.Linear);
            subNavListBar.transform.Find("BGButton").gameObject.SetActive(false);


            subNavListBar.isInitItem = true;
            // Index 0 also fades its first child, the poster panel, along with the template.
            if (index == 0)
            {
                mTempleteList[index].transform.GetChild(0).GetComponent<CanvasGroup>().DOFade(1, animationSpeed).SetEase(Ease.Linear);
            }
            Global.Instance.CurrentSubChannelListBar = subNavListBar;
            Singleton<ContentTemplateManager>.Instance.currentTemplate = mTempleteList[index].GetComponent<ContentTemplate>();
            Global.Instance.oldTemplateIndex = index;
            SetCurrentContentTemplatePage(subNavListBar);
        }
        else
        {
            // Side templates get their recast button and input enabled, so a click or swipe can
            // bring them to the centre; play/collect is disabled on their items, and they are
            // dimmed and shrunk.
            mTempleteList[index].transform.GetComponent<ContentTemplate>().recastBtn.enabled = true;
            mTempleteList[index].transform.GetComponent<ContentTemplate>().group.blocksRaycasts = true;
            mTempleteList[index].transform.GetComponent<ContentTemplate>().group.interactable = true;
            foreach (var item in mTempleteList[index].transform.GetComponent<ContentTemplate>().mVodUIList)
            {
                item.Enable_PlayAndCollect(false);
            }
            mTempleteList[index].GetComponent<CanvasGroup>().DOFade(0.5f, animationSpeed).SetEase(Ease.Linear);
            mTempleteList[index].transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), animationSpeed);
            subNavListBar.transform.Find("ScrollView").GetComponent<CanvasGroup>().DOFade(0, animationSpeed).SetEase(Ease.Linear);
            subNavListBar.transform.Find("BGButton").gameObject.SetActive(true);
            subNavListBar.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(200, 10, 194);
            if (index == 0)
            {
                mTempleteList[index].transform.GetChild(0).GetComponent<CanvasGroup>().DOFade(0, animationSpeed).SetEase(Ease.Linear);
            }
        }
    }

    /// <summary>
    /// Notifies subscribers when RefreshPic is called; with none, nothing happens.
    /// </summary>
    public Action RefreshPicEvent;
    public void RefreshPic()
    {
        RefreshPicEvent?.Invoke();
    }

    /// <summary>
    /// 判断当前层级是否存在
    /// </summary>
    public bool Templete(int i)
    {
        // True when slot i holds a template that has not been destroyed; i must be a valid index
        // of mTempleteList.
        if (mTempleteList[i] == null)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
}
