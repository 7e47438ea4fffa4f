/*
 * Opens the user-agreement and privacy-policy panels from any of their buttons, fading the login
 * canvas group out and making it non-interactive while a panel is open, then restoring both when
 * the panel closes.
 */
using IVRCommon.Keyboard.Action;
using UnityEngine;
using UnityEngine.UI;

public class UIUserAgreementMgr : MonoBehaviour
{
	[Header("协议 隐私")]
	public Button[] userAgreementButton, privacyPolicyButton;
	public Button userAgreementCloseBtn, privacyPolicyClseBtn;
	public GameObject userAgreementPanel, privacyPolicyPanel;
    /// <summary>
    /// Static, so it holds the CanvasGroup of whichever instance was enabled last; the click
    /// handlers read it only after OnEnable has run.
    /// </summary>
    [HideInInspector] public static CanvasGroup cg;
    ComplexBoardAction keyboard;

    private void Awake()
    {
        keyboard = FindObjectOfType<ComplexBoardAction>();
        foreach (var item in userAgreementButton)
        {
            item.onClick.AddListener(() => {
                userAgreementPanel.SetActive(true);
                SetLoginGroup(false);
                cg.alpha = 0;
                // Also hides the keyboard boards found at the start of Awake.
                this.keyboard.HideBoards();
            });
        }
        foreach (var item in privacyPolicyButton)
        {
            item.onClick.AddListener(() => {
                privacyPolicyPanel.SetActive(true);
                SetLoginGroup(false);
                cg.alpha = 0;
                this.keyboard.HideBoards();
            });
        }

        userAgreementCloseBtn.onClick.AddListener(() => {
            userAgreementPanel.SetActive(false);
            cg.alpha = 1;
            SetLoginGroup(true);
        });

        privacyPolicyClseBtn.onClick.AddListener(() => {
            privacyPolicyPanel.SetActive(false);
            cg.alpha = 1;
            SetLoginGroup(true);
        });
        // This must be assigned before the SetLoginGroup call below, which dereferences it.
        group = GetComponent<CanvasGroup>();
        SetLoginGroup(true);
    }

    private void OnEnable()
    {
        cg=GetComponent<CanvasGroup>();
    }

    void Start()
	{
		
	}
    CanvasGroup group;
    private void SetLoginGroup(bool isInteractable)
    {
        group.interactable = isInteractable;
    }

}
