/*
 * A single persistent confirmation panel reached through the static Instance.
 * ShowEPGCopyRightPanel stores a callback and shows the panel. OK hides the panel and then runs
 * the callback, while Cancel only hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public delegate void OnOKBtnClickHandler();

public class CopyRightPanel : MonoBehaviour {

    public static CopyRightPanel Instance;

    public Button CancelBtn;
    public Button OkBtn;

    OnOKBtnClickHandler onOKBtnClickHandler;

    void Awake() {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        CancelBtn.onClick.AddListener(OnCancelBtnClick);
        OkBtn.onClick.AddListener(OnOkBtnClick);
        // The panel starts hidden, after Instance has been set and the listeners added.
        gameObject.SetActive(false);
    }
    private void OnDestroy() {
        onOKBtnClickHandler = null;

        CancelBtn.onClick.RemoveListener(OnCancelBtnClick);
        OkBtn.onClick.RemoveListener(OnOkBtnClick);
    }

    void OnCancelBtnClick() {
        gameObject.SetActive(false);
    }

    public void OnOkBtnClick()
    {   
        // The panel is hidden before the callback runs, so a callback that calls
        // ShowEPGCopyRightPanel leaves the panel shown.
        gameObject.SetActive(false);
        
        if (onOKBtnClickHandler != null)
        {
            onOKBtnClickHandler();
        }
        
    }

    public void ShowEPGCopyRightPanel(OnOKBtnClickHandler onOKBtnClickHandler)
    {
        // Replaces any earlier handler. It is not cleared after OK or Cancel, only in OnDestroy.
        this.onOKBtnClickHandler = onOKBtnClickHandler;
        gameObject.SetActive(true);
    }
}
