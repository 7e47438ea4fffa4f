/*
 * Runs the consent screen, where the agreement and privacy texts open as subpanels over it and the
 * agree button proceeds only when the toggle is on. Agreeing saves ZJIsAgreement as "true", fires
 * LogOnMessage.PlayVideoEvent and hides the screen. Without the toggle, a tip asks the user to
 * agree, and disagreeing quits the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class InitPrivacyAgreementManager : MonoBehaviour
{
    public GameObject paPanel;
    public Button agreementBtn;
    public Button privacyBtn;
    public Toggle toggle;
    public Button agreeBtn;
    public Button disagreeBtn;
    public GameObject agreementPanel;
    public Button agreementBackBtn;
    public GameObject privacyPanel;
    public Button privacyBackBtn;

    private void Start()
    {
        agreeBtn.onClick.AddListener(OnAgreeBtnClicked);
        disagreeBtn.onClick.AddListener(OnDisagreeBtnClicked);
        agreementBtn.onClick.AddListener(OpenAgreement);
        agreementBackBtn.onClick.AddListener(CloseAgreement);
        privacyBtn.onClick.AddListener(OpenPrivacy);
        privacyBackBtn.onClick.AddListener(ClosePrivacy);
    }

    private void OnDestroy() 
    {
        agreeBtn.onClick.RemoveAllListeners();
        disagreeBtn.onClick.RemoveAllListeners();
        agreementBtn.onClick.RemoveAllListeners();
        agreementBackBtn.onClick.RemoveAllListeners();
        privacyBtn.onClick.RemoveAllListeners();
        privacyBackBtn.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Resets to the consent screen with both text subpanels closed.
    /// </summary>
    public void Init()
    {
        paPanel.SetActive(true);
        privacyPanel.SetActive(false);
        agreementPanel.SetActive(false);
    }

    public void OpenAgreement()
    {
        agreementPanel.SetActive(true);
    }

    public void CloseAgreement()
    {
        agreementPanel.SetActive(false);
    }

    public void OpenPrivacy()
    {
        privacyPanel.SetActive(true);
    }

    public void ClosePrivacy()
    {
        privacyPanel.SetActive(false);
    }

    private void OnAgreeBtnClicked()
    {
        if (toggle.isOn)
        {
            ZENNETO.StanderMobile.Utilites.Singleton<ZENNETO.StanderMobile.AndroidInterface.AndroidInterface>.Instance.SaveString(PlayerPrefsKeys.ZJIsAgreement.ToString(), "true");

            if (LogOnMessage.PlayVideoEvent != null)
                LogOnMessage.PlayVideoEvent?.Invoke();

            paPanel.SetActive(false);
        }
        else
        {
            InitUIPanelManager.Instance.LoginTips("请同意用户协议/隐私政策");
        }
    }

    private void OnDisagreeBtnClicked()
    {
        // Application.Quit has no effect in the Unity editor.
        Application.Quit();
    }
}
