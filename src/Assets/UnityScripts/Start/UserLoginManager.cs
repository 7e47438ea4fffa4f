/*
 * Runs a phone-number and SMS-code login panel that keeps a VR pair and a normal pair of input
 * fields. On a VR mode change it swaps which pair is visible and copies the text across. OnEnable
 * syncs the fields, fills in test credentials or clears them, and resets the send button. Sending
 * validates the phone number, requests an SMS and starts a 60-second countdown that Update draws.
 * Logging in validates both fields and the agreement toggle, then calls
 * EPGLoginManager.WIFILoginEDS. Its UpdateUserInfo callback either closes the panel or reports
 * failure.
 */
using ZENNETO.StanderMobile.Utilites;
using IVRCommon.Keyboard;
using IVRCommon.Keyboard.Action;
using LitJson;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using WelvaVan;

public class UserLoginManager : MonoBehaviour
{
    /// <summary>
    /// The keyboard is hidden after mode switches, login and close. If it is left unassigned, Start
    /// looks it up under VRKeyboardUtil.
    /// </summary>
    [Header("手机登录")]
    public ComplexBoardAction keyboard;
    public IVRInputField userNameInputField_VR;
    public InputField_Custom userNameInputField_Nor;

    public IVRInputField verifyCodeInputField_VR;
    public InputField_Custom verifyCodeInputField_Nor;

    public Button sendButton;
    public Button loginButton;
    public Button closeButton;

    public Toggle isAgree;

    private VRKeyboard.Utils.KeyboardManager keyboardManager;
    private InputField currentInputField;
    public Text sendButtonText;
    /// <summary>
    /// Whole-second realtime at which the SMS cooldown ends. Init resets both timers to zero.
    /// </summary>
    private float mTimeEnd = 0;
    private float mTimeCurrent = 0;
    public Text TipName;
    public Text TipPassWord;
    public Text TipAgreement;
    /// <summary>
    /// Static, so any code can raise a message. Each live instance subscribes in Awake and
    /// unsubscribes in OnDestroy, and ShowMesg drops messages while the panel is inactive.
    /// </summary>
    public static Action<string> MesgEvent;
    void Awake()
    {
        TipName.gameObject.SetActive(false);
        TipPassWord.gameObject.SetActive(false);
        TipAgreement.gameObject.SetActive(false);
        // The subscription only happens if the VR view manager exists at Awake; otherwise the
        // panel matches the mode only when SwitchSearchInputField is called, as OnEnable does.
        if (VRViewManager.Instance != null)
        {
            VRViewManager.Instance.OnVRModeChanged += OnVRModeChanged;
        }
        MesgEvent += ShowMesg;
    }

    void OnDestroy()
    {
        if (VRViewManager.Instance != null)
        {
            VRViewManager.Instance.OnVRModeChanged -= OnVRModeChanged;
        }
        MesgEvent -= ShowMesg;
    }

    void OnVRModeChanged(bool isVR)
    {
        SwitchSearchInputField(isVR);
    }

    /// <summary>
    /// Shows the pair of fields for the target mode and copies text from the pair being hidden, so
    /// typed input survives a switch. The visibility toggles tolerate null fields, but the copy
    /// step needs all four assigned.
    /// </summary>
    public void SwitchSearchInputField(bool isVR)
    {
        if (userNameInputField_VR != null)
        {
            userNameInputField_VR.gameObject.SetActive(isVR ? true : false);
        }
        if (userNameInputField_Nor != null)
        {
            userNameInputField_Nor.gameObject.SetActive(isVR ? false : true);
        }
        if (verifyCodeInputField_VR != null)
        {
            verifyCodeInputField_VR.gameObject.SetActive(isVR ? true : false);
        }
        if (verifyCodeInputField_Nor != null)
        {
            verifyCodeInputField_Nor.gameObject.SetActive(isVR ? false : true);
        }

        if (isVR)
        {
            userNameInputField_VR.text = userNameInputField_Nor.GetInputFieldStr();
            verifyCodeInputField_VR.text = verifyCodeInputField_Nor.GetInputFieldStr();
        }
        else
        {
            userNameInputField_Nor.SetInputFieldStr(userNameInputField_VR.text);
            verifyCodeInputField_Nor.SetInputFieldStr(verifyCodeInputField_VR.text);
        }

        //隐藏键盘
        if (keyboard != null)
        {
            keyboard.HideBoards();
        }
    }

    void OnEnable()
    {
        // The switch runs first so the visible pair is the one that gets filled below.
        SwitchSearchInputField(Global.Instance.isVR);//根据VR状态切换搜索框
        // With the special-info flag set, the test account and password are filled in; otherwise
        // both fields are cleared each time the panel opens.
        if (EPGLoginManager.Instance != null && EPGLoginManager.Instance.UserSpectialInfoLogin)
        {
            if (Global.Instance.isVR)
            {
                userNameInputField_VR.text = EPGLoginManager.Instance.TestAccount;
                verifyCodeInputField_VR.text = EPGLoginManager.Instance.TestPassword;
            }
            else
            {
                userNameInputField_Nor.SetInputFieldStr(EPGLoginManager.Instance.TestAccount);
                verifyCodeInputField_Nor.SetInputFieldStr(EPGLoginManager.Instance.TestPassword);
            }
        }
        else
        {
            if (Global.Instance.isVR)
            {
                userNameInputField_VR.text = "";
                verifyCodeInputField_VR.text = "";
            }
            else
            {
                userNameInputField_Nor.SetInputFieldStr("");
                verifyCodeInputField_Nor.SetInputFieldStr("");
            }
        }
        Init();
    }


    /// <summary>
    /// Clears any pending countdown so a reopened panel starts with a usable send button. Update
    /// only counts down while the button is non-interactable.
    /// </summary>
    void Init()
    {
        mTimeEnd = 0;
        mTimeCurrent = 0;
        sendButton.interactable = true;
        sendButtonText.text = "验证码";
    }
    /// <summary>
    /// 初始化，获取键盘对象，添加按钮事件
    /// </summary>
    private void Start()
    {
        // Listeners are added once here, while OnEnable can run many times.
        EPGLoginManager.Instance.UpdateUserInfo += UpdateLogininfo;
        sendButton.onClick.AddListener(SendButtonOnClick);
        loginButton.onClick.AddListener(LoginButtonOnClick);
        closeButton.onClick.AddListener(CloseButtonOnClick);

        if (keyboard == null)
        {
            keyboard = VRKeyboardUtil.Instance.GetComponentInChildren<ComplexBoardAction>();
        }
    }
    void UpdateLogininfo()
    {
        // Login counts as successful only if the account stored in Global equals the visible name
        // field; any mismatch shows a three-second failure box.
        if (Global.Instance.UserInfoData.userAccount == (Global.Instance.isVR ? userNameInputField_VR.text : userNameInputField_Nor.GetInputFieldStr()))
        {
            CloseButtonOnClick();
        }
        else
        {
            MessageBox.Instance.ShowNoBtnBox("    登录失败  ", Color.white, 3);
        }

    }
    private void LoginButtonOnClick()
    {
        string acc = "";
        string pwd = "";

        // Reads whichever pair is visible.
        if (Global.Instance.isVR)
        {
            acc = userNameInputField_VR.text;
            pwd = verifyCodeInputField_VR.text;
            //隐藏键盘
            if (keyboard != null)
            {
                keyboard.HideBoards();
            }
        }
        else
        {
            acc = userNameInputField_Nor.GetInputFieldStr();
            pwd = verifyCodeInputField_Nor.GetInputFieldStr();
        }

        // Each validator shows its own box and returns null on success. Because && short-circuits,
        // a bad phone number skips the code check. The request is sent only when both pass and the
        // agreement toggle is on, with isUserLogin set first.
        if (string.IsNullOrEmpty(CheckPhoneIsAble(acc)) && string.IsNullOrEmpty(CheckVerifyCodeIsAble(pwd)))
        {
            if (isAgree.isOn)
            {
                Global.Instance.isUserLogin = true;
                EPGLoginManager.Instance.WIFILoginEDS(acc, pwd);
            }
            else
            {
                MessageBox.Instance.ShowNoBtnBox("您还未同意用户协议/隐私政策", Color.white, 3);
            }
        }
        if (keyboard != null)
        {
            keyboard.HideBoards();
        }
    }

    private void SendButtonOnClick()
    {

        // The 7 is passed to SendSMS as-is.
        string acc = Global.Instance.isVR ? userNameInputField_VR.text : userNameInputField_Nor.GetInputFieldStr();
        if (string.IsNullOrEmpty(CheckPhoneIsAble(acc)))
        {
            // On success the button is disabled and the cooldown end is set, which Update turns
            // into the countdown. On failure the returned message is logged and shown.
            APIHelper.Instance.SendSMS(acc, 7, (success, data, message) =>
            {
                if (success)
                {
                    sendButton.interactable = false;
                    // Truncated to whole seconds: at realtime 123.8 the end becomes 123 + 60 =
                    // 183.
                    mTimeEnd = (int)Time.realtimeSinceStartup + 60;
                    
                }
                else
                {
                    Debug.Log(message);
                    MessageBox.Instance.ShowNoBtnBox(message, Color.white, 3);
                }
            });
        }
    }

    private void Update()
    {
        if (!sendButton.interactable)
        {
            // With end 183 and realtime 150.4, distance is 183 - 150 = 33 and the label reads
            // "33s". At zero or below, the button re-enables and its label resets.
            mTimeCurrent = (int)Time.realtimeSinceStartup;
            float distance = mTimeEnd - mTimeCurrent;
            if (distance > 0)
            {
                sendButtonText.text = distance+"s";
            }
            else
            {
                sendButton.interactable = true;
                sendButtonText.text ="验证码";
            }

        }
    }
    private void MobileOnValueChange(string tempstr)
    {
        long count;
        // long.TryParse decides validity, so any string it accepts counts as numeric. A twelfth
        // character is removed with Backspace. Failing input shows a prompt and removes the last
        // character.
        if (long.TryParse(tempstr, out count))
        {
            if (tempstr.Length > 11)
            {
                keyboardManager.Backspace();
            }
            // Each valid change restarts the caret coroutine, so only the latest edit moves the
            // caret.
            if (coroutine != null)
                StopCoroutine(coroutine);

            coroutine = StartCoroutine(EndInput());
        }
        else
        {
            MessageBox.Instance.ShowNoBtnBox(" 请正确输入手机号 ", Color.white, 3);
            keyboardManager.Backspace();
        }
    }
    private void VerifyCodeOnValueChange(string tempstr)
    {
        long count;
        // Same scheme as the phone handler with a six-character limit. It shares the same
        // coroutine field, so a change in either field cancels the other's pending caret move.
        if (long.TryParse(tempstr, out count))
        {
            if (tempstr.Length > 6)
            {
                keyboardManager.Backspace();
            }
            if (coroutine != null)
                StopCoroutine(coroutine);
            coroutine = StartCoroutine(EndInput());
        }
        else
        {
            MessageBox.Instance.ShowNoBtnBox(" 请正确输入验证码 ", Color.white, 3);
            keyboardManager.Backspace();
        }
    }
    Coroutine coroutine;
    IEnumerator EndInput()
    {
        // Waiting one frame lets the input field apply the edit before the caret is moved; nothing
        // happens without a current field.
        yield return null;
        // 将光标移动到最后
        if (currentInputField != null)
            currentInputField.MoveTextEnd(false);
    }
    /// <summary>
    /// 手机号判断
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    private string CheckPhoneIsAble(string input)
    {
        // Returns null when the number passes, otherwise the prompt it also showed. The checks run
        // in order: empty, first character not 1, length not 11. So "2123" fails on the first
        // character and "123" on length.
        Debug.Log("手机号：" + input);
        string cueStr = null;
        if (String.IsNullOrEmpty(input))
        {
            cueStr = "手机号为空，请输入手机号码!";
            MessageBox.Instance.ShowNoBtnBox(cueStr, Color.white, 3);
        }
        else if (input.Substring(0, 1) != "1")
        {
            cueStr = "手机号不正确，请输入正确的手机号码!";
            MessageBox.Instance.ShowNoBtnBox(cueStr, Color.white, 3);
        }
        else if (input.Length != 11)
        {
            cueStr = "手机号位数不对，请输入正确的手机号码!";
            MessageBox.Instance.ShowNoBtnBox(cueStr, Color.white, 3);
        }
        return cueStr;
    }
    /// <summary>
    /// 验证码判断
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    private string CheckVerifyCodeIsAble(string input)
    {
        // Only emptiness and length are checked, so "12ab56" passes and "12345" fails on length.
        string cueStr = null;

        if (string.IsNullOrEmpty(input))
        {
            cueStr = "验证码为空，请重新获取并输入验证码";
            MessageBox.Instance.ShowNoBtnBox(cueStr, Color.white, 3);
        }
        else if (input.Length != 6)
        {
            cueStr = "验证码长度不正确";
            MessageBox.Instance.ShowNoBtnBox(cueStr, Color.white, 3);
        }
        return cueStr;
    }

    /// <summary>
    /// 关闭按钮关闭页面
    /// </summary>
    private void CloseButtonOnClick()
    {
        // Guests in a scene whose name starts with PlayScene hide the panel's great-grandparent;
        // other guests return to the main menu. Logged-in users get the user center. Outside that
        // case a MainUI object with UIMainManager must exist.
        Debug.Log(Global.Instance.UserID);
        if (Global.Instance.UserID == "游客")
        {
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.StartsWith("PlayScene"))
            {
                transform.parent.parent.parent.gameObject.SetActive(false);
            }
            else
            {
                GameObject.Find("MainUI").GetComponent<UIMainManager>().ShowMainMenuCanvas();
            }
            if (keyboard != null)
            {
                keyboard.HideBoards();//隐藏键盘
            }
        }
        else
        {
            GameObject.Find("MainUI").GetComponent<UIMainManager>().ShowUserCenterUI();

            if (keyboard != null)
            {
                keyboard.HideBoards();//隐藏键盘
            }
        }
    }
    IEnumerator TipHandle(Text gobj, string mesg)
    {
        // Shows the given tip text for three seconds, then hides it again.
        gobj.text = mesg;
        gobj.gameObject.SetActive(true);
        yield return new WaitForSeconds(3);
        gobj.gameObject.SetActive(false);
    }
    /// <summary>
    /// 请求错误提示框
    /// </summary>
    private void ShowMesg(string mesg)
    {
        // activeInHierarchy is false if this object or any parent is inactive, so a hidden panel
        // stays silent.
        if (!this.gameObject.activeInHierarchy) return;
        MessageBox.Instance.ShowNoBtnBox(mesg, Color.white, 3);
    }
}
