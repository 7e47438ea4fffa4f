/*
 * Drives the login panel, which offers a phone number with an SMS code or a guest login. Both
 * logins require the agreement toggle to be on. The send button validates the phone number and
 * requests a code through APIHelper.SendSMS. On success the button is disabled, and Update runs a
 * 60-second countdown on its label until it re-enables it. A login validates both fields and then
 * hands off to EPGLoginManager. Setting SetLoginPanel to true clears the fields and cancels any
 * countdown.
 */
using ZENNETO.StanderMobile.AndroidInterface;
using ZENNETO.StanderMobile.Utilites;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using WelvaVan;

public class InitLoginManager : MonoBehaviour
{
    /// <summary>
    /// Awake assigns this, so the most recently awakened instance wins. It is not cleared when the
    /// object is destroyed.
    /// </summary>
    public static InitLoginManager Instance;

    public InputField userNameInputField_Nor;
    public InputField verifyCodeInputField_Nor;
    public Button deleteNameButton;
    public Button smsButton;


    public Toggle toggle;
    public Button agreementBtn; //用户协议
    public Button privacyBtn; //隐私协议

    public Button loginButton; //登录按钮
    public Button guestButton; //游客登录按钮

    public TextMeshProUGUI sendButtonText; //发送按钮文字

    /// <summary>
    /// Both hold whole seconds taken from Time.realtimeSinceStartup, which timeScale does not
    /// affect.
    /// </summary>
    private float mTimeEnd;
    private float mTimeCurrent;



    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        deleteNameButton.onClick.AddListener(DeleteUserNameButtonOnClick);
        smsButton.onClick.AddListener(SendButtonOnClick);
        loginButton.onClick.AddListener(LoginButtonOnClick);
        guestButton.onClick.AddListener(GuestButtonOnClick);


        Init();
    }

    private void OnDestroy()
    {
        deleteNameButton.onClick.RemoveAllListeners();
        smsButton.onClick.RemoveAllListeners();
        loginButton.onClick.RemoveAllListeners();
        guestButton.onClick.RemoveAllListeners();
    }

    void Init()
    {
        // The toggle is pre-checked only when the stored string is exactly "true". Otherwise it
        // keeps its Inspector state.
        string Isagreement = AndroidInterface.Instance.ReadString(PlayerPrefsKeys.ZJIsAgreement.ToString());
        if (Isagreement == "true")
        {
            toggle.isOn = true;
        }
    }

    void Update()
    {
        // The countdown runs only while the send button is disabled. For example, a send at 100.7
        // s sets mTimeEnd to 160, so at 130.2 s the label reads "30s", and from 160 s the button
        // resets.
        if (!smsButton.interactable)
        {
            mTimeCurrent = (int)Time.realtimeSinceStartup;

            float timeLeft = mTimeEnd - mTimeCurrent;
            if (timeLeft > 0)
            {
                sendButtonText.text = timeLeft + "s";
            }
            else
            {
                smsButton.interactable = true;
                sendButtonText.text = "获取验证码";
            }

        }

    }

    void DeleteUserNameButtonOnClick()
    {
        userNameInputField_Nor.text = null;
    }

    /// <summary>
    /// Returns null when the number is valid. Otherwise it returns the message it has already shown
    /// through LoginTips. The checks run in order: not empty, starts with "1", exactly 11
    /// characters. Digits are not checked, so "12345" fails only on length.
    /// </summary>
    string CheckPhoneIsAble(string input)
    {
        Debug.LogError("手机号：" + input);
        string errorCode = null;
        if (string.IsNullOrEmpty(input))
        {
            errorCode = "手机号为空，请输入手机号码!";
            InitUIPanelManager.Instance.LoginTips(errorCode);
            return errorCode;
        }

        if (input.Substring(0, 1) != "1")
        {
            errorCode = "手机号不正确，请输入正确的手机号码!";
            InitUIPanelManager.Instance.LoginTips(errorCode);

            return errorCode;
        }
        if (input.Length != 11)
        {
            errorCode = "手机号位数不对，请输入正确的手机号码!";
            InitUIPanelManager.Instance.LoginTips(errorCode);

            return errorCode;
        }
        return errorCode;
    }
    /// <summary>
    /// Returns null for a six-character code. Otherwise it returns the message it has already
    /// shown. Characters are not checked as digits.
    /// </summary>
    string CheckVerifyCodeIsAble(string input)
    {
        string errorCode = null;
        if (string.IsNullOrEmpty(input))
        {
            errorCode = "验证码为空，请重新获取并输入验证码";
            InitUIPanelManager.Instance.LoginTips(errorCode);
        }
        else if (input.Length != 6)
        {
            errorCode = "验证码长度不正确";
            InitUIPanelManager.Instance.LoginTips(errorCode);
        }
        return errorCode;
    }

    void SendButtonOnClick()
    {
        string account = userNameInputField_Nor.text;
        Debug.LogError("发送手机号： " + account);
        if (string.IsNullOrEmpty(CheckPhoneIsAble(account)))
        {
            //发送验证码
            APIHelper.Instance.SendSMS(account, 7, (success, data, message) =>
            {
                Debug.LogError("验证码 返回信息: " + data);
                if (success)
                {
                    smsButton.interactable = false;

                    // The cast truncates the time, so a request at 100.7 s gives an end time of
                    // 160.
                    mTimeEnd = (int)Time.realtimeSinceStartup + 60;
                }
                else
                {
                    Debug.Log(message);
                    InitUIPanelManager.Instance.LoginTips(message);
                }
            });
        }
    }

    void LoginButtonOnClick()
    {
        //用户登录
        if (toggle.isOn)
        {
            string uName = "";
            string uVerification = "";

            uName = userNameInputField_Nor.text;
            uVerification = verifyCodeInputField_Nor.text;

            // Because && short-circuits, the code is not checked when the phone number fails, so
            // only one tip is shown.
            if (string.IsNullOrEmpty(CheckPhoneIsAble(uName)) && (string.IsNullOrEmpty(CheckVerifyCodeIsAble(uVerification))))
            {
                EPGLoginManager.Instance.WIFILoginEDS(uName, uVerification);
            }
        }
        else
        {
            InitUIPanelManager.Instance.LoginTips("请同意用户协议/隐私政策");
        }

    }
    void GuestButtonOnClick()
    {
        if (toggle.isOn)
        {
            EPGLoginManager.Instance.LoginEDSGuest();
        }
        else
        {
            InitUIPanelManager.Instance.LoginTips("请同意用户协议/隐私政策");
        }

    }

    //绑定设置登录页面是否活跃
    public bool SetLoginPanel
    {
        get
        {
            return gameObject.activeInHierarchy;
        }
        // Reactivating the panel resets mTimeEnd and makes the button interactable, which cancels
        // any running countdown.
        set
        {
            gameObject.SetActive(value);
            if (value)
            {
                Debug.LogError("YC ——————>  开启  登录面板");
                userNameInputField_Nor.text = null;
                verifyCodeInputField_Nor.text = null;

                mTimeEnd = 0;
                sendButtonText.text = "获取验证码";
                smsButton.interactable = true;
            }
        }
    }
}
