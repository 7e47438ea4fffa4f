/*
 * Shows one product's title and price and a buy button whose label and meaning depend on whether
 * the product is subscribed. InitData stores the product and fills the texts, and Start wires the
 * button. A click raises OnSelectHandler with true to order or false to unsubscribe, along with
 * the stored product. Interactivity is switched through a BoxCollider on the button, not through
 * the Button component.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using WelvaVan;

public class PopupProductItemView : MonoBehaviour
{
    public Button btnBuy;
    public TextMeshProUGUI txtTitle;

    [SerializeField]
    private ProductListItemVo data;

    /// <summary>
    /// Raised as (order, product), where order is true when the product is not subscribed.
    /// </summary>
    public event System.Action<bool, ProductListItemVo> OnSelectHandler;

    // Start is called before the first frame update
    void Start()
    {
        btnBuy.onClick.AddListener(OnBuyClickHandler);
    }

    public void InitData(ProductListItemVo data)
    {
        this.data = data;
        if (txtTitle)
        {
            txtTitle.text = this.data.productName + " " + this.data.productPriceEx + this.data.productPriceUnit;
        }


        // isSubscribed is a string flag: only "1" counts as subscribed, and any other value, null
        // included, picks the second label.
        if (data.isSubscribed == "1")
        {
            btnBuy.GetComponentInChildren<TextMeshProUGUI>().text = "立即退订";
        }
        else
        {
            btnBuy.GetComponentInChildren<TextMeshProUGUI>().text = "立即订购";
        }
    }

    public void SetBuyBtnInteractable(bool isActive)
    {
        // With no button or no BoxCollider on it there is nothing to switch, so the call does
        // nothing, and the getter below reports false.
        if (btnBuy == null || btnBuy.GetComponent<BoxCollider>() == null)
        {
            return;
        }

        btnBuy.GetComponent<BoxCollider>().enabled = isActive;
    }

    public bool GetBuyBtnInteractable()
    {
        if (btnBuy == null || btnBuy.GetComponent<BoxCollider>() == null)
        {
            return false;
        }

        return btnBuy.GetComponent<BoxCollider>().enabled;
    }

    void OnBuyClickHandler()
    {
        // A click with no subscriber is ignored and not logged.
        if (OnSelectHandler != null)
        {
            OnSelectHandler(data.isSubscribed == "1" ? false : true, data);
            Debug.Log("点击订购产品" + data.productName);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
