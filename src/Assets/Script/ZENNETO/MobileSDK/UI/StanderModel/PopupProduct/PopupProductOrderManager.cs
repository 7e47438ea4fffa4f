/*
 * Coordinates the product popups: a list, a purchase confirmation, an unsubscribe confirmation and
 * a prompt shown when no products are available. ShowProductList collects product IDs from the
 * authorization data, asks APIHelper for their details and opens either the list or the prompt.
 * Choosing a product opens the purchase or unsubscribe view and locks the list. Confirming there
 * calls the subscribe or unsubscribe API, updates the product and the views on success, and
 * reports the outcome through OnActionHandler. All views are hidden whenever the active scene
 * changes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using WelvaVan;
using ZENNETO.StanderMobile.Utilites;

public class PopupProductOrderManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it refers to the last instance to wake.
    /// </summary>
    public static PopupProductOrderManager Instance;

    public PopupProductListView mProductListView;
    public PopupPurchaseView mProductPurchaseView;
    public PopupProductUnorderView mProductUnorderView;
    public PopupPromptingView mProductPromptingView;
    public CanvasGroup backgroundMask;

    /// <summary>
    /// currentVodDetailData is set by ShowProductList and read when a confirmation is sent, so
    /// ShowProductList must run first.
    /// </summary>
    public ProductListItemVo currentProductData;
    public VRVodDetailRespVo currentVodDetailData;

    /// <summary>
    /// Called as (was a subscribe, succeeded, this manager) after each subscribe or unsubscribe
    /// reply.
    /// </summary>
    public System.Action<bool, bool, PopupProductOrderManager> OnActionHandler;

    void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        mProductListView.gameObject.SetActive(false);
        mProductListView.OnClose = () =>
        {
        };
        mProductListView.OnSelectProductHandler += OnSelectProductHandler;

        mProductPurchaseView.OnOrderHandler += OnOrderAndUnOrderHandler;
        // Closing the purchase view unlocks the list and reactivates it, while closing the
        // unsubscribe view only unlocks it.
        mProductPurchaseView.OnCloseHandler += () =>
        {
            mProductListView.LockedUI = false;
            mProductListView.gameObject.SetActive(true);
        };

        mProductUnorderView.OnUnorderHandler += OnOrderAndUnOrderHandler;
        mProductUnorderView.OnCloseHandler += () =>
        {
            mProductListView.LockedUI = false;
        };

        // Added here and removed in OnDestroy, so the static scene event does not keep calling a
        // destroyed manager.
        SceneManager.activeSceneChanged += SceneManager_activeSceneChanged;
    }

    private void OnDestroy()
    {
        SceneManager.activeSceneChanged -= SceneManager_activeSceneChanged;
    }

    private void SceneManager_activeSceneChanged(Scene arg0, Scene arg1)
    {
        AllOrderViewHide();
    }

    void OnOrderAndUnOrderHandler(bool subscribe, ProductListItemVo obj)
    {
        if (subscribe)
        {
            Debug.Log("订购产品" + obj.productName);

            // productType must be an integer string, or int.Parse throws before any request is
            // made.
            Singleton<APIHelper>.Instance.SubProduct(obj.productId, int.Parse(obj.productType), currentVodDetailData.vodInfo.vodId, (success, message, data, request, response) =>
            {
                Debug.LogError("SM ——————> 订购返回：" + response.text);
                if (success)
                {
                    Debug.Log("产品订购成功!");
                    Singleton<MessageBox>.Instance.ShowNoBtnBox("产品订购成功", Color.white, 3);
                    // The flag is set on the product before the views are reinitialised with it,
                    // so they read the new state.
                    obj.isSubscribed = "1";
                    mProductPurchaseView.InitData(obj);
                    mProductUnorderView.InitData(obj);
                    mProductListView.UpdateProductStatus(obj.productId, Subscribed: true);
                    // On subscribe success both the purchase view and the list are hidden; on
                    // unsubscribe success only the list is hidden.
                    mProductPurchaseView.PopupPurchaseViewHide();
                    mProductListView.PopupProductListViewHide();
                    OnActionHandler?.Invoke(true, true, this);
                }
                else
                {
                    Singleton<MessageBox>.Instance.ShowNoBtnBox("产品订购失败!", Color.white, 3);
                    OnActionHandler?.Invoke(true, false, this);
                }

            });
        }
        else
        {
            Debug.Log("退订产品" + obj.productName);
            // For productType "1" no vod ID is sent when unsubscribing; other types pass the
            // current vod's ID.
            Singleton<APIHelper>.Instance.UnsubscribeProduct(obj.productId, int.Parse(obj.productType), (obj.productType == "1") ? null : currentVodDetailData.vodInfo.vodId, (success, message, data, request, response) =>
            {
                if (success)
                {
                    Debug.Log("产品退订购成功!");
                    Singleton<MessageBox>.Instance.ShowNoBtnBox("产品退订购成功", Color.white, 3);
                    obj.isSubscribed = "0";
                    mProductPurchaseView.InitData(obj);
                    mProductUnorderView.InitData(obj);
                    mProductListView.UpdateProductStatus(obj.productId, Subscribed: false);
                    mProductListView.PopupProductListViewHide();
                    OnActionHandler?.Invoke(false, true, this);
                }
                else
                {
                    Singleton<MessageBox>.Instance.ShowNoBtnBox("产品退订失败!", Color.white, 3);
                    OnActionHandler?.Invoke(false, false, this);
                }
            });
        }
    }

    void OnSelectProductHandler(bool order, ProductListItemVo product)
    {
        // Both branches record the choice in currentProductData and set LockedUI, which the chosen
        // view's close handler clears.
        if (order)
        {
            Debug.Log("选择产品" + product.productName);
            currentProductData = product;
            mProductPurchaseView.gameObject.SetActive(true);
            mProductPurchaseView.InitData(product);
            mProductListView.LockedUI = true;
        }
        else
        {
            Debug.Log("选择退订产品" + product.productName);
            currentProductData = product;
            mProductUnorderView.gameObject.SetActive(true);
            mProductUnorderView.InitData(product);
            mProductListView.LockedUI = true;
        }
    }

    public void ShowProductList(PopupProductListRespVo list, VRVodDetailRespVo vodDetail)
    {
        // Missing authorization data or product list ends the call with only a log, and no view
        // opens.
        if (list == null || list.authorizeResult == null || list.authorizeResult.pricedProducts == null)
        {
            Debug.LogError("SM ————————> 根据数据显示产品 null");
            return;
        }
        currentVodDetailData = vodDetail;
        List<string> productIdList = new List<string>();

        foreach (var item in list.authorizeResult.pricedProducts)
        {
            productIdList.Add(item.ID);
        }

        Singleton<APIHelper>.Instance.QueryVodProductsList((success, message, data, request, response) =>
        {
            if (success)
            {
                ProductListRespVo result = data as ProductListRespVo;
                // A successful reply with an empty product list falls back to the prompt, the same
                // as a failed request.
                if (result.productList.Count >= 1)
                {
                    mProductListView.gameObject.SetActive(true);
                    mProductListView.InitData(result.productList, vodDetail.vodInfo.vodName);
                }
                else
                {
                    mProductPromptingView.gameObject.SetActive(true);
                    mProductPromptingView.InitData(vodDetail.vodInfo.vodName);
                }
            }
            else
            {
                mProductPromptingView.gameObject.SetActive(true);
                mProductPromptingView.InitData(vodDetail.vodInfo.vodName);
            }
        }, productIdList);
    }

    public void ClosePanel()
    {
        // Closing goes through each view's close button, so that view's OnCloseHandler runs as if
        // the user had clicked it.
        mProductPurchaseView.btnClose.onClick.Invoke();
        mProductUnorderView.btnClose.onClick.Invoke();
    }

    /// <summary>
    /// Hides the purchase, list and unsubscribe views; the prompt view is left as it is.
    /// </summary>
    public void AllOrderViewHide()
    {
        mProductPurchaseView.PopupPurchaseViewHide();
        mProductListView.PopupProductListViewHide();
        mProductUnorderView.PopupProductUnorderViewHide();
    }
}
