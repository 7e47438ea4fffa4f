/*
 * Builds and shows the user-center panel. Start wires the change-account and close buttons, looks
 * up UIMainManager two levels up, creates one UserItemUI per ItemInfoList entry under the grid,
 * and then hides the panel. Show decides whether account switching is offered before activating
 * the panel, and each item's hide request is routed to Hide.
 */
using System;
using System.Collections.Generic;
using ZENNETO.StanderMobile.Utilites;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class UserItemInfo
{
    public string Name; // 名称
    public Sprite Icon; // 图标
}

/// <summary>
/// 用户中心二级界面
/// </summary>
public class UserCenterManager : MonoBehaviour
{
    public static UserCenterManager Instance;

    public List<UserItemInfo> ItemInfoList = new List<UserItemInfo>();

    public TextMeshProUGUI PhoneNumberText;
    public Button ChangeAccountBtn;
    public Button CloseBtn;
    public GameObject UserItemPrefab;
    public Transform ItemGridGroupTran;

	UIMainManager uimainMgr;

    private List<UserItemUI> UserItemList = new List<UserItemUI>();

    private void Awake()
    {
        Instance = this;
    }

    public void Show()
    {
        // 不提供账号切换能力
        if(SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
        {
            ChangeAccountBtn.gameObject.SetActive(false);
        }
        else if(EPGLoginManager.Instance.loginModel == LoginModel.Login4G || EPGLoginManager.Instance.loginModel == LoginModel.Login5G)
        {
            ChangeAccountBtn.gameObject.SetActive(false);
        }

        else
        {
            ChangeAccountBtn.gameObject.SetActive(true);
        }

        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        // Refreshed on every activation, so the text follows Global's current UserID.
        PhoneNumberText.text = Global.Instance.UserID;
    }

    private void Start()
	{
		ChangeAccountBtn.onClick.AddListener(OnChangeAccountBtnClick);
		CloseBtn.onClick.AddListener(OnCloseBtnClick);

		// Expects UIMainManager on the grandparent. If it is not there, change-account only hides
		// the panel.
		uimainMgr = transform.parent.parent.GetComponent<UIMainManager>();
		Init();
		// Items are built first; the panel then stays hidden until Show is called.
		Hide();

        if(SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
        {
            ChangeAccountBtn.gameObject.SetActive(false);
        }
	}

	private void OnDestroy()
	{
		ChangeAccountBtn.onClick.RemoveListener(OnChangeAccountBtnClick);
		CloseBtn.onClick.RemoveListener(OnCloseBtnClick);

		ClearAllUserItems();
	}

	private void Init ()
	{
		if (UserItemList == null)
		{
			UserItemList = new List<UserItemUI>();
		}
		UserItemList.Clear();

		for (int i = 0; i < ItemInfoList.Count; i++)
		{
			GameObject tmpObj = GameObject.Instantiate(UserItemPrefab);
			// Assigning parent directly keeps the world position, so depth and scale are reset in
			// local space afterwards.
			tmpObj.transform.parent = ItemGridGroupTran;
			RectTransform tmpRect = tmpObj.transform.GetComponent<RectTransform>();
			tmpRect.localPosition = new Vector3(tmpRect.localPosition.x, tmpRect.localPosition.y, 0);
			tmpRect.localScale = Vector3.one;
			tmpObj.SetActive(true);

			UserItemUI tmpUI = tmpObj.GetComponent<UserItemUI>();
			if (tmpUI == null)
			{
				tmpUI = tmpObj.AddComponent<UserItemUI>();
			}
			tmpUI.Init(ItemInfoList[i]);
			// UserItemUI invokes this event without a null check, so this subscription must be in
			// place before any item is clicked.
			tmpUI.OnHideUserPanelHandler += Hide;
			UserItemList.Add(tmpUI);

            // UserItemUI.Init sets the GameObject name to the entry name, which is why this name
            // check finds the 关于 entry.
            if(tmpUI.name == "关于")// 不让看到关于
            {
                if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
                {
                    tmpUI.gameObject.SetActive(false);
                }
            }
		}
	}

    private void ClearAllUserItems()
    {
        if(UserItemList == null)
        {
            return;
        }

        foreach(UserItemUI tmpUI in UserItemList)
        {
            if (tmpUI != null)
            {
                // Items already destroyed compare equal to null under Unity's equality and are
                // skipped.
                DestroyImmediate(tmpUI.gameObject);
            }
        }

        UserItemList.Clear();
    }

    private void OnChangeAccountBtnClick()
    {
        Debug.Log("liming: 用户中心  账号切换按钮被点击！");

        Hide();

        if(uimainMgr != null)
		{
			uimainMgr.ShowUserLoginUI();
		}
    }

    private void OnCloseBtnClick()
    {
        Debug.Log("liming: 用户中心  关闭按钮被点击！");

        this.gameObject.SetActive(false);

        // Looks up UIMainManager in the scene rather than using the cached uimainMgr.
        FindObjectOfType<UIMainManager>().ShowMainMenuCanvas();
    }
}
