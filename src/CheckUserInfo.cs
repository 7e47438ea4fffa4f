/*
 * Shows the current user's ID and a user or guest icon, and sends a click on this object's button
 * to either the login screen or the user center. Both labels refresh when the object is enabled
 * and again each time EPGLoginManager raises UpdateUserInfo. Start subscribes to that event after
 * caching the UIMainManager found on the hierarchy root.
 */
using ZENNETO.StanderMobile.Utilites;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CheckUserInfo : MonoBehaviour
{
    public TextMeshProUGUI username;
    /// <summary>
    /// Looked up in Start on the root of this object's hierarchy; OnUserButtonClick relies on it.
    /// </summary>
    private UIMainManager uimainMgr;
    public Image userCenter;
    public Sprite userIcon;
    public Sprite guestIcon;

    private void OnEnable()
    {
        // OnEnable runs before Start on first activation, so the view is filled from the current
        // login state before the event subscriptions exist.
        UpdateLogininfo();
        UpdateUserCenterIcon();
    }

    // Start is called before the first frame update
    void Start()
    {
        uimainMgr = gameObject.transform.root.GetComponent<UIMainManager>();
        GetComponent<Button>().onClick.AddListener(OnUserButtonClick);
        Singleton<EPGLoginManager>.Instance.UpdateUserInfo += UpdateLogininfo;
        Singleton<EPGLoginManager>.Instance.UpdateUserInfo += UpdateUserCenterIcon;
    }

    void UpdateUserCenterIcon()
    {
        // Any login model other than LoginGuest counts as a signed-in user and gets userIcon.
        if (Singleton<EPGLoginManager>.Instance.loginModel != LoginModel.LoginGuest)
        {
            Debug.Log($"QZ ——————————> 个人中心 用户 登陆");
            if (userCenter)
            {
                userCenter.sprite = userIcon;
            }
        }
        else
        {
            Debug.Log($"QZ ——————————> 个人中心 游客 登陆");
            if (userCenter)
            {
                userCenter.sprite = guestIcon;
            }
        }
    }

    void UpdateLogininfo()
    {
        username.text = Singleton<Global>.Instance.UserID;
    }

    void OnUserButtonClick()
    {
        //限制由于wifi模式退出的时候进入cardBorad模式
        if(Singleton<SDKGlobalManager>.Instance.sdkDefaultModel==EquipmentModel.GVRSDK)
        {
            Singleton<EPGLoginManager>.Instance.loginModel = LoginModel.LoginWiFi;
        }
        Debug.Log("Milo---> loginModel = " + ZENNETO.StanderMobile.Utilites.Singleton<EPGLoginManager>.Instance.loginModel);
        // Guest opens the login UI; 4G, 5G and WiFi all open the user center; any other value does
        // nothing.
        switch (Singleton<EPGLoginManager>.Instance.loginModel)
        {
            case LoginModel.LoginGuest:
                uimainMgr.ShowUserLoginUI();
                break;
            case LoginModel.Login4G:
                uimainMgr.ShowUserCenterUI();
                break;
            case LoginModel.Login5G:
                uimainMgr.ShowUserCenterUI();
                break;
            case LoginModel.LoginWiFi:
                uimainMgr.ShowUserCenterUI();
                break;
        }
    }
}
