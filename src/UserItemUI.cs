/*
 * Wires one user-center menu entry. Awake finds the Icon and Text children and the Button on the
 * same object, and Init fills them from a UserItemInfo. A click raises OnHideUserPanelHandler and
 * then opens the screen chosen by the label text.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UserItemUI : MonoBehaviour
{
    private Image Icon;
    private TextMeshProUGUI Name;
    private Button ItemBtn;

    public event System.Action OnHideUserPanelHandler;

    private void Awake()
    {
        Icon = transform.Find("Icon").GetComponent<Image>();
        Name = transform.Find("Text").GetComponent<TextMeshProUGUI>();
        ItemBtn = transform.GetComponent<Button>();
        ItemBtn.onClick.AddListener(OnItemBtnClick);
    }

    private void OnDestroy()
    {
        ItemBtn.onClick.RemoveListener(OnItemBtnClick);
    }

    private void OnItemBtnClick()
    {
        Debug.Log("liming: 用户中心菜单项-"+ Name.text + " 被点击！");

        //隐藏用户中心菜单子界面
        if (Name.text.Equals("播放历史"))
        {
            OnHideUserPanelHandler();
            //显示视频播放历史列表界面
            ViewHistoryManager.Instance.Show();
        }
        else if (Name.text.Equals("收藏管理"))
        {
            OnHideUserPanelHandler();
            //显示收藏列表界面
            CollectionContentManager.Instance.Show();
        }
        else if(Name.text.Equals("产品订购"))
        {
            OnHideUserPanelHandler();

            ProductCenterManager.Instance.ShowProductPanel();
           
        }
        else if(Name.text.Equals("关于"))
        {
            OnHideUserPanelHandler();
            AboutManager.Instance.Show();
        }
    }

    public void Init(UserItemInfo userItemInfo)
    {
        // Icon and Name come from Awake, which has run if the object was active when instantiated
        // or was activated before Init. The checks cover the case where it has not.
        if (Icon != null)
        {
            Icon.sprite = userItemInfo.Icon;
        }
        if (Name != null)
        {
            Name.text = userItemInfo.Name;
        }
        // The GameObject name is set to the entry name, and UserCenterManager checks that name.
        name = userItemInfo.Name;
    }
}
