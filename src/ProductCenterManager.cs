using System;
using System.Collections.Generic;
using UnityEngine;
using ZENNETO.StanderMobile.Utilites ;
using WelvaVan;
using LitJson;
using SydeviaSDK.Network;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
#if UNITY_EDITOR
#else
#endif

public class ProductCenterManager : MonoBehaviour
{
    public static ProductCenterManager Instance;
    public Transform root;
    public Button btnPrev, btnNext, btnClose;
    public RectTransform mArrow;
    public PopupPurchaseView mPopView;

    private GameObject webViewObj;
    private int curPageIndex = 0;
    private int maxPage = 1;
    public List<ProductCenterItem> productListUI;
    public List<ProductListItemVo> productListData;
    public ProductListItemVo currentProductData;
    public TextureLoader bottomImageLoader;
    public void SetDisable()
    {
        root.gameObject.SetActive(false);
        mPopView.gameObject.SetActive(false);
    }

    public void ShowProductPanel()
    {
        foreach (ProductCenterItem p in productListUI)
        {
            p.gameObject.SetActive(false);
            p.Selected = false;
        }
        root.gameObject.SetActive(true);
        APIHelper.Instance.QueryProductsList(delegate (bool success, string msg, object data, HttpHelperRequest req, HttpHelperResponse res)
        {
            if (success)
            {

                var items = data as ProductListRespVo;
                productListData = items.productList;
                List<ProductListItemVo> proList = new List<ProductListItemVo>();
                foreach (var item in productListData)
                {
                    if (item.productType != "0")
                    {
                        proList.Add(item);
                    }
                }
                productListData = proList;

                maxPage = Mathf.CeilToInt(productListData.Count / 3f);
                Debug.Log("Dev--->得到产品列表" + productListData.Count);
                curPageIndex = 0;
                FreshUI();
            }
            else
            {
                Singleton<MessageBox>.Instance.ShowNoBtnBox("拉取产品包出错!", Color.white, 3f);
            }
        });
        
        FreshUI();
    }

    public void HidePanel()
    {
        root.gameObject.SetActive(false);
        UserCenterManager.Instance.Show();
        mPopView.gameObject.SetActive(false);
    }

    private void Awake() {
        Instance = this;
        mPopView.OnOrderHandler += OnDoOrderCancelHandler;

        root.gameObject.GetComponentsInChildren<ProductCenterItem>(true, productListUI);
        foreach (ProductCenterItem item in productListUI)//ProductCenterItem组件
        {
            item.OnSelectHandler = OnProductSelectHandler;
            item.onActionHandler = OnActionHandler;
        }
        btnClose.onClick.AddListener(HidePanel);
        btnNext.onClick.AddListener(OnPageNextHandler);
        btnPrev.onClick.AddListener(OnPagePrevHandler);
    }

    void OnDoOrderCancelHandler(bool subscribe, ProductListItemVo obj)
    {
        Debug.LogError("Dbg ——————> 产品订购or退订  subscribe" + subscribe.ToString());
        if (subscribe)
        {
            Debug.Log("订购产品" + obj.productName);
            APIHelper.Instance.SubProduct(obj.productId, int.Parse(obj.productType), null, delegate (bool success, string message, object data, HttpHelperRequest request, HttpHelperResponse response)
            {
                if (success)
                {
                    Singleton<MessageBox>.Instance.ShowNoBtnBox("产品订购成功!", Color.white, 3f);
                    Debug.Log("产品订购成功!");
                    obj.isSubscribed = "1";
                    mPopView.InitData(obj);
                    mPopView.gameObject.SetActive(false);
                    ShowProductPanel();
                }
                else
                {
                    Debug.LogError("Dbg ——————> 产品订购失败：" + response.text);
                    Singleton<MessageBox>.Instance.ShowNoBtnBox("产品订购失败!", Color.white, 3f);
                }
            });
            
        }
        else
        {
            Debug.Log("退订产品" + obj.productName);
            APIHelper.Instance.UnsubscribeProduct(obj.productId, int.Parse(obj.productType), null, delegate (bool success, string message, object data, HttpHelperRequest request, HttpHelperResponse response)
            {
                if (success)
                {
                    Singleton<MessageBox>.Instance.ShowNoBtnBox("产品退订成功!", Color.white, 3f);
                    Debug.Log("产品退订!");
                    obj.isSubscribed = "0";
                    mPopView.InitData(obj);
                    mPopView.gameObject.SetActive(false);
                    ShowProductPanel();
                }
                else
                {
                    Debug.LogError("Dbg ——————> 产品退订失败：" + response.text);
                    Singleton<MessageBox>.Instance.ShowNoBtnBox("产品退订失败!", Color.white, 3f);
                }
            });
        }
    }

    void OnActionHandler(bool subscribe, ProductListItemVo vo)
    {
        Debug.Log("Dev---> 点击订购/退订按键 " + vo.zjProClickType.clickType);
        if (vo.zjProClickType.clickType == "1")
        {
            Debug.Log("Dev---> 订购，退订URL = " + vo.zjProClickType.clickUrl);
            Singleton<Global>.Instance.loadWebUrl = vo.zjProClickType.clickUrl;
            Singleton<Global>.Instance.webTitle = "";
            Singleton<Global>.Instance.isWebPructuder = true;
            SceneManager.LoadScene("ShowWebView");
            UIMainManager main = FindObjectOfType<UIMainManager>();

            if (main) main.SetMainUIPosition();
            this.gameObject.SetActive(false);
            return;
        }

        mPopView.gameObject.SetActive(true);

        mPopView.InitData(vo);
    }
    void OnProductSelectHandler(ProductCenterItem item, ProductListItemVo obj)
    {
        if(currentProductData.productId != obj.productId)
        {
            int index = Int32.Parse(item.name.Replace("ProductItem_", ""));
            mArrow.anchoredPosition = new Vector2(-548 + index * 550, mArrow.anchoredPosition.y);
            Debug.Log("显示海报" + obj.picUrl);

            if (!String.IsNullOrEmpty(obj.picUrl))
            {
                bottomImageLoader.Download(obj.picUrl);
            }
            else
            {
                bottomImageLoader.SetDefaultPic();
            }

            Debug.Log("选择产品" + obj.productName); 
        }
    }

    void OnPageNextHandler()
    {
        int nextPage = (curPageIndex + 1) > maxPage - 1 ? maxPage - 1 : (curPageIndex + 1);
        if (curPageIndex != nextPage)
        {
            curPageIndex = nextPage;
            FreshUI();
        }
    }

    void FreshUI()
    {
        foreach (var item in productListUI)
        {
            item.gameObject.SetActive(false);
        }

        btnPrev.gameObject.SetActive(curPageIndex == 0 ? false : true);
        btnNext.gameObject.SetActive(curPageIndex < (maxPage - 1) ? true : false);

        int start = curPageIndex * 3;
        int end = (start + 2) >= (productListData.Count - 1) ? productListData.Count - 1 : start + 2;
        int indexUI = 0;
        for (int i = start; i <= end; i++)
        {
            productListUI[indexUI].gameObject.SetActive(true);
            productListUI[indexUI].InitData(productListData[i]);
            if (indexUI==0)
            {
                productListUI[indexUI].m_Toggle.isOn = true;
                productListUI[indexUI].OnSelectHandler(productListUI[indexUI], productListData[i]);
            }
            indexUI++;
        }
    }

    void OnPagePrevHandler()
    {

        int nextPage = (curPageIndex - 1) <= 0 ? 0 : (curPageIndex - 1);
        if (curPageIndex != nextPage)
        {
            curPageIndex = nextPage;
            FreshUI();
        }
    }
}
