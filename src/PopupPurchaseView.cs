/*
 * Shows one product in a purchase popup. InitData first fills the name, remark and account from
 * the item it is given. A detail request then replaces the remark and prices, sizes the remark's
 * scroll area and loads a poster. totalLine, which that reply sets, controls how far the add and
 * reduction buttons move the scrollbar. Order and close clicks go to the OnOrderHandler and
 * OnCloseHandler delegates, and ProductCenterManager routes OnOrderHandler to its subscribe and
 * unsubscribe requests.
 */
using System;
using ZENNETO.StanderMobile.Utilites;
using WelvaVan;
using LitJson;
using SydeviaSDK.Network;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class PopupPurchaseView : MonoBehaviour
{
    public TextMeshProUGUI txtProductName;
    public TextMeshProUGUI txtRemark;
    public TextMeshProUGUI txtUserId;
    public TextMeshProUGUI txtOrgPrice;
    public TextMeshProUGUI txtPriceEx;
    public TextureLoader imageLoad;
    public Button btnOrder;
    public Button btnClose;
    private ProductListItemVo data;
    public Action<bool, ProductListItemVo> OnOrderHandler;
    public Action OnCloseHandler;
    public Scrollbar Scr;
    public Button btnAdd;
    public Button btnReduction;

    // 订购信息页屏蔽滑动
    GameObject m_OrderUI;
    /// <summary>
    /// Awake runs before the first OnEnable, so the ancestor's BoxCollider is switched off here and
    /// back on at once if the popup starts active; with no SceneOrderUIManager ancestor, m_OrderUI
    /// stays null and OnEnable and OnDisable do nothing.
    /// </summary>
    private void Awake()
    {
        if (transform.GetComponentInParent<SceneOrderUIManager>() != null)
        {
            m_OrderUI = transform.GetComponentInParent<SceneOrderUIManager>().gameObject;
            m_OrderUI.GetComponent<BoxCollider>().enabled = false;
        }

    }
    
    public void Start()
    {
        btnClose.onClick.AddListener(OnCloseClickHandler);
        btnOrder.onClick.AddListener(OnOrderClickHandler);
        btnAdd.onClick.AddListener(ProductOrderAdd);
        btnReduction.onClick.AddListener(ProductOrderReduction);
    }
    private void OnEnable()
    {
        if (m_OrderUI != null)
        {
            m_OrderUI.GetComponent<BoxCollider>().enabled = true;
        }
    }
    private void OnDisable()
    {
        if (m_OrderUI!= null)
        {
            m_OrderUI.GetComponent<BoxCollider>().enabled = false;
        }
    }

    /// <summary>
    /// Besides hiding, this clears LockedUI on the product list view, and only when both the
    /// manager singleton and its list view exist.
    /// </summary>
    public void PopupPurchaseViewHide()
    {
        gameObject.SetActive(false);
        if (PopupProductOrderManager.Instance != null && PopupProductOrderManager.Instance.mProductListView!= null)
        {
            PopupProductOrderManager.Instance.mProductListView.LockedUI = false;
        }
    }

    private void OnOrderClickHandler()
    {
        if (OnOrderHandler != null)
        {
            // isSubscribed "1" sends false and any other value sends true; ProductCenterManager
            // treats true as subscribe and false as unsubscribe.
            OnOrderHandler(data.isSubscribed == "1" ? false : true, data);
        }
    }

    private void OnCloseClickHandler()
    {
        gameObject.SetActive(false);
        if (OnCloseHandler != null)
        {
            OnCloseHandler();
        }
    }

    /// <summary>
    /// Estimated remark line count, written only by a successful detail reply; it stays at its
    /// previous value (0 at first) when the request fails.
    /// </summary>
    int totalLine = 0;
    /// <summary>
    /// The synchronous part sets the name, account and order-button label; remark sizing, prices
    /// and poster depend on the reply, while the scrollbar block at the end does not.
    /// </summary>
    public void InitData(ProductListItemVo data)
    {
        this.data = data;
        txtUserId.text = "当前账号：" + ZENNETO.StanderMobile.Utilites.Singleton<Global>.Instance.UserInfoData.userAccount;
        txtRemark.text = data.productSubRemark;
        txtProductName.text = data.productName;
        btnOrder.GetComponentInChildren<TextMeshProUGUI>().text = data.isSubscribed == "1" ? "立即退订" : "立即开通";
        APIHelper.Instance.QueryVodProduct(data.productId, delegate (bool success, string message, object datas, HttpHelperRequest request, HttpHelperResponse response)
        {
            if (success)
            {
                ProductDetailsListRespVo resp = datas as ProductDetailsListRespVo;

                Debug.Log("Dbg ————————> 产品详情 数据: " + JsonMapper.ToJson(resp));

                //产品价格
                string priceOrg = resp.productList[0].productOrgPrice;
                string priceEx = resp.productList[0].productPriceEx;
                string priceUnit = resp.productList[0].productPriceUnit;
                //产品介绍
                string proRem = resp.productList[0].productRules;
                //没有购买协议情况取订购信息
                if (string.IsNullOrEmpty(proRem))
                {
                    proRem = resp.productList[0].productCfmInfo;
                }
                txtRemark.text = ReplaceProductRules(proRem);
                //calculate how many lines in the remark shown
                var lines = proRem.Length / 17;
                var moreLines = Regex.Matches(txtRemark.text, "\n").Count;
                Debug.Log("Dev---> ScrollView Lines = " + lines + " \n = " + moreLines);
                totalLine = moreLines + lines;
                var tempSizeDelta = txtRemark.transform.parent.GetComponent<RectTransform>();

                // The area is reset to 743 by 364 on every call, so a size set for an earlier long
                // remark does not carry over.
                tempSizeDelta.sizeDelta = new Vector2(743f, 364);
                Debug.Log("Dev---> temp Position111 = " + tempSizeDelta.localPosition);
                
                // Above 7 lines the height becomes totalLine * 54 and the area moves down by the
                // extra lines; for example 10 lines give a height of 540 and y = -162.
                if (totalLine > 7)
                {
                    tempSizeDelta.sizeDelta = new Vector2(tempSizeDelta.sizeDelta.x, totalLine * 54);
                    tempSizeDelta.localPosition = new Vector3(384.5f, -(totalLine - 7) * 54, 0f);
                    
                    Debug.Log("Dev---> temp Position222 = " + tempSizeDelta.position);
                }


                // priceEx is parsed with the current culture and divided by 100, so "1500" shows
                // as 15; an empty or non-numeric value makes float.Parse throw.
                float amount = float.Parse(priceEx) / 100f;


                // When an original price exists, both labels show and the current price moves left
                // to x = -178; otherwise the original label is hidden and the price is centred at
                // x = 0.
                if (!string.IsNullOrEmpty(priceOrg))
                {
                    txtOrgPrice.gameObject.SetActive(true);
                    txtOrgPrice.text = "原价：" + priceOrg + priceUnit;
                    txtPriceEx.text = "限时：" + (amount.ToString()) + priceUnit;

                    Vector3 v = txtPriceEx.transform.localPosition;
                    v.x = -178f;
                    txtPriceEx.transform.localPosition = v;
                }
                else
                {
                    txtOrgPrice.gameObject.SetActive(false);
                    txtPriceEx.text = "价格：" + (amount.ToString()) + priceUnit;

                    Vector3 v = txtPriceEx.transform.localPosition;
                    v.x = 0f;
                    txtPriceEx.transform.localPosition = v;
                }

                // 产品图标
                if (!string.IsNullOrEmpty(resp.productList[0].posterUrl))
                {
                    Debug.Log("Dbg ————————> 读取 产品详情 URL");

                    // 判断自己是否被激活，优化加载流程
                    if (imageLoad.gameObject.activeInHierarchy)
                        imageLoad.Download(resp.productList[0].posterUrl, 0f);
                }
                else
                {
                    Debug.Log("Dbg ————————> 读取 产品列表 URL");

                    // Fallback: the full product list is fetched and the posterUrl of the first
                    // entry with the same productId is used; the loop stops at that match even if
                    // its URL is empty.
                    APIHelper.Instance.QueryProductsList(delegate (bool sus, string msg, object objs, HttpHelperRequest req, HttpHelperResponse res)
                    {
                        if (sus)
                        {
                            var items = objs as ProductListRespVo;
                            foreach (ProductListItemVo item in items.productList)//产品包列表的productId
                            {
                                if (data.productId == item.productId)
                                {
                                    if (!string.IsNullOrEmpty(item.posterUrl))
                                    {
                                        imageLoad.Download(item.posterUrl, 0f);
                                    }
                                    break;
                                }
                            }
                        }
                    });
                }
            }
            else
            {
                // On failure only the reply-driven labels are cleared; the name, account and
                // button label from the synchronous part remain.
                txtRemark.text = "";
                txtOrgPrice.text = "";
                txtPriceEx.text = "";
            }
        });
        // The scrollbar is reset to 1 on every InitData, and the add and reduction buttons are
        // shown only while the scrollbar object is active.
        if (Scr)
        {
            Scr.value = 1;
            if (Scr.gameObject.activeSelf)
            {
                btnAdd.gameObject.SetActive(true);
                btnReduction.gameObject.SetActive(true);
            }
            else
            {
                btnAdd.gameObject.SetActive(false);
                btnReduction.gameObject.SetActive(false);
            }
        }
    }

    public void ProductOrderAdd()
    {
        // totalLine / 7 is integer division before the float conversion; 15 lines give 2 pages and
        // a step of 1/3, and fewer than 7 lines give a step of 1.
        float totalPage = totalLine / 7;
        float margin = (1 / (totalPage + 1));
        if (Scr)
            Scr.value += margin;
    }
    public void ProductOrderReduction()
    {
        float totalPage = totalLine / 7;
        float margin = (1 / (totalPage + 1));
        if (Scr)
            Scr.value -= margin;
    }

    /// <summary>
    /// Each '$' becomes a newline; a null argument throws on Contains.
    /// </summary>
    public static string ReplaceProductRules(string str)
    {
        if (str.Contains("$"))
            str = str.Replace("$", "\n");
        return str;
    }
}
