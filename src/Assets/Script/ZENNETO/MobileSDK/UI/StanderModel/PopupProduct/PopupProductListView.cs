/*
 * Shows product choices in one of several layout slots, picked by how many products there are.
 * Each slot's select events are forwarded out through OnSelectProductHandler, and closing goes
 * through OnClose. An enclosing SceneOrderUIManager's BoxCollider is switched off in Awake and
 * then follows this view's active state through OnEnable and OnDisable. Under the HVR model the
 * view also adds its own collider.
 */
using System.Collections.Generic;
using UnityEngine;
using WelvaVan;
using ZENNETO.StanderMobile.Utilites;

public class PopupProductListView : MonoBehaviour
{
    public PopupProductListItem[] productItemLists;
    public event System.Action<bool, ProductListItemVo> OnSelectProductHandler;
    public System.Action OnClose;

    private GameObject m_OrderUI;

    private void Awake()
    {
        if (transform.GetComponentInParent<SceneOrderUIManager>() != null)
        {
            m_OrderUI = transform.GetComponentInParent<SceneOrderUIManager>().gameObject;
            m_OrderUI.GetComponent<BoxCollider>().enabled = false;
        }

        if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.HVR)
        {
            var canvasGroup = transform.GetComponent<CanvasGroup>();
            if (canvasGroup != null)
            {
                canvasGroup.ignoreParentGroups = true;
            }
            BoxCollider boxCollider = this.gameObject.AddComponent<BoxCollider>();
            // Fixed size and offset in the panel's local units; they are not read from the
            // RectTransform.
            boxCollider.size = new Vector3(928, 1038, 1);
            boxCollider.center = new Vector3(0, -110, 20);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // Every slot needs productProductItem and btnClose assigned; OnDestroy undoes these
        // subscriptions.
        for (int i = 0; i < productItemLists.Length; i++)
        {
            productItemLists[i].productProductItem.OnSelectHandler += Item_OnSelectHandler;
            productItemLists[i].btnClose.onClick.AddListener(OnCloseHandler);
        }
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
        if (m_OrderUI != null)
        {
            m_OrderUI.GetComponent<BoxCollider>().enabled = false;
        }
    }

    internal void InitData(List<ProductListItemVo> list, string vodName)
    {
        // Slot i is shown for a list of i + 1 products and receives the whole list. With more than
        // three products, for example five in three slots, each slot is hidden and filled, but
        // slot 2 is switched back on every pass, so it ends as the only visible slot.
        for (int i = 0; i < productItemLists.Length; i++)
        {
            if (i + 1 == list.Count)
            {
                productItemLists[i].gameObject.SetActive(true);
                productItemLists[i].InitData(list);
            }
            else
            {
                productItemLists[i].gameObject.SetActive(false);
                if (list.Count > 3)
                {
                    productItemLists[2].gameObject.SetActive(true);
                    productItemLists[i].InitData(list);
                }
            }
        }
    }

    public bool LockedUI
    {
        get
        {
            // Finds any PopupProductItemView in the scene, not only one under this view; without
            // one, the getter reports unlocked and the setter does nothing.
            PopupProductItemView itemView = FindObjectOfType<PopupProductItemView>();
            return itemView != null ? !itemView.GetBuyBtnInteractable() : false;
        }
        set
        {
            PopupProductItemView itemView = FindObjectOfType<PopupProductItemView>();
            if (itemView != null)
            {
                itemView.SetBuyBtnInteractable(!value);
            }
        }
    }

    void OnDestroy()
    {
        for (int i = 0; i < productItemLists.Length; i++)
        {
            productItemLists[i].productProductItem.OnSelectHandler -= Item_OnSelectHandler;
            productItemLists[i].btnClose.onClick.RemoveAllListeners();
        }
    }

    private void Item_OnSelectHandler(bool order, ProductListItemVo obj)
    {
        if (OnSelectProductHandler != null)
        {
            OnSelectProductHandler(order, obj);
        }
    }

    public void UpdateProductStatus(string productId, bool Subscribed = false)
    {
        for (int i = 0; i < productItemLists.Length; i++)
        {
            productItemLists[i].UpdateProductStatus(productId, Subscribed);
        }
    }

    /// <summary>
    /// The callback runs before deactivation, and deactivation triggers OnDisable, which switches
    /// the order UI collider off again.
    /// </summary>
    void OnCloseHandler()
    {
        if (OnClose != null)
        {
            OnClose();
        }
        this.gameObject.SetActive(false);
    }

    public void PopupProductListViewHide()
    {
        OnCloseHandler();
    }
}
