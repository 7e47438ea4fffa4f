/*
 * Shows one product as a selectable cell with an action button. InitData fills the cell from a
 * ProductListItemVo and makes it interactive, and Clear drops the data and dims and disables it.
 * Turning the toggle on reports this cell and its data through OnSelectHandler. A button click
 * calls onActionHandler with a flag read back from the button's label, which InitData set.
 */
using System;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using WelvaVan;

public class ProductCenterItem : MonoBehaviour
{
    public Toggle m_Toggle;
    public GameObject tip;
    public TextMeshProUGUI txtTitle;
    public Button btnAction;

    public TextureLoader loader;
    public ProductListItemVo data;
    public Action<ProductCenterItem, ProductListItemVo> OnSelectHandler;
    public Action<bool, ProductListItemVo> onActionHandler;

    private void Awake()
    {
        BoxCollider boxCollider = m_Toggle.gameObject.AddComponent<BoxCollider>();
        boxCollider.size = new Vector3(500, 340, 2);
        boxCollider.center = new Vector3(0, 0, -1);
    }

    void Start()
    {
        m_Toggle.onValueChanged.AddListener(OnValueChanged);
        btnAction.onClick.AddListener(OnActionHandler);
    }

    void OnActionHandler()
    {
        // The flag is false when the label reads "退订" (unsubscribe) and true for any other label.
        if (onActionHandler != null)
            onActionHandler(btnAction.GetComponentInChildren<TextMeshProUGUI>().text == "退订" ? false : true, data);
    }

    void OnValueChanged(bool arg0)
    {
        // Fires only when the toggle turns on, not when it turns off.
        if (arg0 && OnSelectHandler != null)
        {
            OnSelectHandler(this, data);
        }
    }

    public void Clear()
    {
        data = null;
        // Needs a CanvasGroup on the same object. Clear and InitData both use it to switch input
        // and visibility together.
        CanvasGroup group = GetComponent<CanvasGroup>();
        group.alpha = 0.3f;
        group.interactable = false;
        group.blocksRaycasts = false;
    }
    public void InitData(ProductListItemVo data)
    {
        // Re-shown on every call because an earlier call may have hidden it for a subscribed
        // product.
        btnAction.gameObject.SetActive(true);
        this.data = data;
        CanvasGroup group = GetComponent<CanvasGroup>();
        group.alpha = 1;
        group.interactable = group.blocksRaycasts = true;

        txtTitle.text = data.productName;

        // An isSubscribed of "1" gives "退订". Any other value, null included, gives "订购".
        btnAction.GetComponentInChildren<TextMeshProUGUI>().text = data.isSubscribed == "1" ? "退订" : "订购";
        tip.gameObject.SetActive(data.isSubscribed == "1" ? true : false);

        if (btnAction.GetComponentInChildren<TextMeshProUGUI>().text == "退订")
        {
            // A subscribed product of type "0" or "2" gets no button, so it cannot be unsubscribed
            // from this cell.
            if (data.productType == "0" || data.productType == "2")
            {
                btnAction.gameObject.SetActive(false);
            }
        }

        // 海报图片 设置
        if (!string.IsNullOrEmpty(data.posterUrl))
        {
            loader.Download(this.data.posterUrl, 0f);
        }
        else
        {
            // A null or empty posterUrl falls back to the loader's default picture.
            loader.SetDefaultPic();
        }
    }

    public bool Selected
    {
        get { return m_Toggle.isOn; }
        // Setting a changed value raises onValueChanged, so assigning true also runs
        // OnSelectHandler once Start has added the listener.
        set { m_Toggle.isOn = value; }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
