/*
 * Fills an order or unsubscribe popup for one product and reports the user's choice. InitData
 * stores the product and labels the order button from isSubscribed. It then asks APIHelper for
 * product details and fills the rules, price and poster from the reply; if the details carry no
 * poster, it looks the product up in the full product list. The order button raises
 * OnUnorderHandler, and the close button hides the view and raises OnCloseHandler. The add and
 * reduce buttons move the rules text through Scr.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using WelvaVan;
using ZENNETO.StanderMobile.Utilites;

public class PopupProductUnorderView : MonoBehaviour
{
    public TextMeshProUGUI txtRemark;
    public TextMeshProUGUI txtUserId;
    public TextMeshProUGUI txtOrgPrice;
    public TextMeshProUGUI txtPriceEx;
    public TextureLoader imageLoad;
    public Button btnOrder;
    public Button btnClose;

    public Scrollbar Scr;
    public Button btnAdd;
    public Button btnReduction;

    private ProductListItemVo data;

    public System.Action<bool, ProductListItemVo> OnUnorderHandler;
    public System.Action OnCloseHandler;

    // Start is called before the first frame update
    public void Start()
    {
        btnClose.onClick.AddListener(OnCloseClickHandler);
        btnOrder.onClick.AddListener(OnOrderClickHandler);

        btnAdd.onClick.AddListener(ProductOrderAdd);
        btnReduction.onClick.AddListener(ProductOrderReduction);
    }

    private void OnEnable()
    {
    }

    void OnOrderClickHandler()
    {
        if (OnUnorderHandler != null)
        {
            // Passes false for a subscribed product (isSubscribed exactly "1") and true for any
            // other value, matching the button label chosen in InitData.
            OnUnorderHandler(data.isSubscribed == "1" ? false : true, data);
        }
    }

    void OnCloseClickHandler()
    {
        this.gameObject.SetActive(false);
        if (OnCloseHandler != null)
        {
            OnCloseHandler();
        }
    }

    public void InitData(ProductListItemVo data)
    {
        this.data = data;
        txtUserId.text = "当前账号：" + Singleton<Global>.Instance.UserInfoData.userAccount;
        // Only the exact string "1" counts as subscribed; null, "0" or any other value selects the
        // other label.
        btnOrder.GetComponentInChildren<TextMeshProUGUI>().text = data.isSubscribed == "1" ? "立即退订" : "立即开通";

        Singleton<APIHelper>.Instance.QueryVodProduct(data.productId, (success, message, datas, request, response) =>
        {
            if (success)
            {
                ProductDetailsListRespVo result = datas as ProductDetailsListRespVo;
                // Only the first entry of productList is read, so a successful reply must hold at
                // least one product.
                var productOrgPrice = result.productList[0].productOrgPrice;

                Debug.Log("SM ————————> 产品详情 数据: " + LitJson.JsonMapper.ToJson(result));

                var productPriceEx = result.productList[0].productPriceEx;
                var productPriceUnit = result.productList[0].productPriceUnit;
                var productRules = result.productList[0].productRules;

                // Only an exactly empty rules string falls back to productCfmInfo.
                if (productRules == "") productRules = result.productList[0].productCfmInfo;

                txtRemark.text = ReplaceProductRules(productRules);

                if (!string.IsNullOrEmpty(productOrgPrice))
                {
                    txtOrgPrice.gameObject.SetActive(true);
                    txtOrgPrice.text = "原价：" + productOrgPrice + productPriceUnit;
                    txtPriceEx.text = "限时：" + productPriceEx + productPriceUnit;
                    // With an original price, both labels show and the offer price moves to x =
                    // -178 beside it; without one, it sits centered at x = 0.
                    Vector3 pos = txtPriceEx.transform.localPosition;
                    pos.x = -178;
                    txtPriceEx.transform.localPosition = pos;
                }
                else
                {
                    txtOrgPrice.gameObject.SetActive(false);
                    txtPriceEx.text = "价格：" + productPriceEx + productPriceUnit;
                    Vector3 pos = txtPriceEx.transform.localPosition;
                    pos.x = 0;
                    txtPriceEx.transform.localPosition = pos;
                }

                if (!string.IsNullOrEmpty(result.productList[0].posterUrl))
                {
                    Debug.Log("SM ————————> 读取 产品详情 URL");
                    // The poster downloads only when the loader is active in the hierarchy;
                    // otherwise nothing is fetched.
                    if (imageLoad.gameObject.activeInHierarchy)
                    {
                        imageLoad.Download(result.productList[0].posterUrl);
                    }
                }
                else
                {
                    Debug.Log("SM ————————> 读取 产品列表 URL");
                    Singleton<APIHelper>.Instance.QueryProductsList((sus, msg, objs, req, res) =>
                    {
                        if (sus)
                        {
                            ProductListRespVo resList = objs as ProductListRespVo;
                            // Stops at the first product whose id matches; an id absent from the
                            // list leaves the poster unchanged.
                            foreach (var item in resList.productList)
                            {
                                if (data.productId == item.productId)
                                {
                                    if (imageLoad != null && !string.IsNullOrEmpty(item.posterUrl))
                                    {
                                        imageLoad.Download(item.posterUrl);
                                    }
                                    return;
                                }
                            }
                        }
                    });
                }
            }
            else
            {
                // On failure the price and rules texts are cleared, so figures from a previously
                // shown product do not remain.
                txtRemark.text = "";
                txtOrgPrice.text = "";
                txtPriceEx.text = "";

            }
        });

        if (Scr)
        {
            // Resets the scroll position to 1 for each new product. The add and reduce buttons
            // show only when the scrollbar's own object is active.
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

    public void PopupProductUnorderViewHide()
    {
        OnCloseClickHandler();
    }

    public void ProductOrderAdd()
    {
        if (Scr)
        {
            // Each press moves 0.2 of the range; Scrollbar clamps its value to 0..1, so five
            // presses take it from 0 to 1.
            Scr.value += 0.2f;
        }
    }

    public void ProductOrderReduction()
    {
        if (Scr)
        {
            Scr.value -= 0.2f;
        }
    }

    public static string ReplaceProductRules(string str)
    {
        // Each "$" becomes a line break, so "a$b$c" gives three lines; str must not be null.
        if (str.Contains("$"))
        {
            str = str.Replace("$", "\n");
        }
        return str;
    }
}
