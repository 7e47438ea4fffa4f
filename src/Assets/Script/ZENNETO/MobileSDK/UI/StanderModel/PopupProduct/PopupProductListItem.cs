/*
 * Fills a row of toggle tabs with product names and prices and shows the chosen product in a
 * shared PopupProductItemView. InitData stores the list and builds the UI. Each toggle is rewired
 * to its index and its texts are filled from the product at that index. Product 0 is then
 * selected. UpdateProductStatus rewrites the subscription flag of matching products and refreshes
 * the item view.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using WelvaVan;

public class PopupProductListItem : MonoBehaviour
{
    public List<ProductListItemVo> finalProductData;
    public PopupProductItemView productProductItem;
    public TextMeshProUGUI txtTitle;
    public Button btnClose;
    public Toggle[] toggles;
    public TextMeshProUGUI[] txtProductName;
    public TextMeshProUGUI[] txtPriceEx;
    public TextMeshProUGUI[] txtOrgPrice;
    void Start()
    {

    }

    public void InitData(List<ProductListItemVo> list, string vodName = null)
    {
        finalProductData = list;
        InitUI();
    }

    void InitUI()
    {
        InitToggle();

        // The loop runs to toggles.Length, so the list and the three text arrays need at least as
        // many entries as there are toggles.
        for (int i = 0; i < toggles.Length; i++)
        {
            txtProductName[i].text = finalProductData[i].productName;
            string productPriceEx = finalProductData[i].productPriceEx;
            string productOrgPrice = finalProductData[i].productOrgPrice;
            string productPriceUnit = finalProductData[i].productPriceUnit;
            // The price string is parsed and divided by 100 for display, e.g. "1990" shows as
            // 19.9; a non-numeric string makes float.Parse throw.
            float amount = float.Parse(productPriceEx) / 100;

            // The original-price line appears only when productOrgPrice is non-empty, and it is
            // shown as given, not divided.
            if (!string.IsNullOrEmpty(productOrgPrice))
            {
                txtOrgPrice[i].gameObject.SetActive(true);
                txtOrgPrice[i].text = "原价 ：" + productOrgPrice + productPriceUnit;
                txtPriceEx[i].text = "限时 ：" + amount.ToString() + productPriceUnit;
            }
            else
            {
                txtOrgPrice[i].gameObject.SetActive(false);
                txtPriceEx[i].text = "价格" + "：" + amount.ToString() + productPriceUnit;
            }

        }

        ChangeProduct(0);
    }

    void InitToggle()
    {
        for (int i = 0; i < toggles.Length; i++)
        {
            Toggle itemtoggle = toggles[i];
            itemtoggle.onValueChanged.RemoveAllListeners();
            // isOn is cleared after the listeners are removed, so this reset does not call
            // ChangeProduct; the name is set to the index for the handler to read back.
            itemtoggle.isOn = false;
            itemtoggle.name = i.ToString();
            itemtoggle.onValueChanged.AddListener(delegate (bool bol)
            {
                if (bol)
                {
                    // The index comes from the toggle's name each time it turns on; turning a
                    // toggle off does nothing.
                    ChangeProduct(int.Parse(itemtoggle.name));
                }
                return;
            });
        }
    }

    void ChangeProduct(int i)
    {
        Debug.LogError("SM ————————> 选择产品：" + finalProductData[i].productName);
        this.txtTitle.text = finalProductData[i].productName;

        productProductItem.InitData(finalProductData[i]);
    }

    public void UpdateProductStatus(string productId, bool Subscribed = false)
    {
        foreach (var item in finalProductData)
        {
            // Every matching entry is updated and each match reinitialises the item view, so the
            // view ends up on the last match even if another tab was selected.
            if (item.productId == productId)
            {
                item.isSubscribed = Subscribed ? "1" : "0";
                productProductItem.InitData(item);
            }
        }
    }
}
