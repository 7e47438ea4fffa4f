/*
 * Runs the input panel for bullet chat messages. Awake wires the panel's buttons and three popups
 * (common text, emoji, colour) into one input field, then hides the panel. Text, emoji tags and
 * colour picks all flow back through callbacks that append to or restyle the field. Every edit
 * re-applies BulletChatSystem's current colour. Length limits and the final send go through
 * BulletChatSystem as well. On GVR device models the panel closes whenever VR mode is turned off.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using ZENNETO.StanderMobile.Utilites;

/// <summary>
/// Invoked by Show with the panel's new visibility.
/// </summary>
public delegate void OnBulletInputPanelShowCallBack(bool isShow);

public class BulletChatInputUI : MonoBehaviour
{
    public static BulletChatInputUI Instance;

    public OnBulletInputPanelShowCallBack onBulletInputPanelShowCallBack;

    public Button ColorBtn;
    public Button EmojAndInputBtn;
    public Button ResetBtn;
    public Button SendBtn;

    public TMP_InputField InputField;
    public Button InputFieldBtn;

    public ColorChoicePopUI ColorChoicePopUI;
    public EmojChoicePopUI EmojChoicePopUI;
    public CommonInputPopUI CommonInputPopUI;
    public BulletChatRecordInputManager BulletChatRecordInputManager;

    /// <summary>
    /// Taken from EmojAndInputBtn in Awake. Its BtnStateType records which of the emoji or common
    /// popups the toggle button last opened.
    /// </summary>
    EmojiAndInputBtnStateCtrl EmojiAndInputBtnStateCtrl;

    ShowPopUIType showPopUIType;
    /// <summary>
    /// Setting this both stores the value and switches which popup is active; the getter only
    /// returns the stored value.
    /// </summary>
    public ShowPopUIType ShowPopUIType
    {
        set
        {
            this.showPopUIType = value;
            SwitchPopUIType(value);
        }
        get
        {
            return showPopUIType;
        }
    }

    /// <summary>
    /// Exactly one popup is active afterwards. The common popup is switched off first, so choosing
    /// Common while it is already open still takes it through a disable/enable cycle.
    /// </summary>
    private void SwitchPopUIType(ShowPopUIType showPopUIType)
    {
        EmojChoicePopUI.gameObject.SetActive(showPopUIType == ShowPopUIType.Emoji);
        CommonInputPopUI.gameObject.SetActive(false);
        CommonInputPopUI.gameObject.SetActive(showPopUIType == ShowPopUIType.Common);
        ColorChoicePopUI.gameObject.SetActive(showPopUIType == ShowPopUIType.Color);
    }

    /// <summary>
    /// Clips the incoming text to the room BulletChatSystem reports for the current field. For
    /// example, with 3 characters left, "hello" appends as "hel".
    /// </summary>
    private void AppendInputStr(string str)
    {
        Debug.Log("文本输入框字符串拼接:" + str);
        int canInputStrLength = BulletChatSystem.Instance.ComputeCanInputStr(InputField.text);
        string appendStr = (str.Length > canInputStrLength) ? str.Substring(0, canInputStrLength) : str;
        InputField.text = InputField.text + appendStr;
        SetTextColor(BulletChatSystem.Instance.CurSelectedColor);
    }


    private void AppendInputEmoji(string emojiSpriteName)
    {
        Debug.Log("表情字符输入处理:" + emojiSpriteName);
        if (BulletChatSystem.Instance.ComputeCanInputStr(InputField.text) >= 2)//剩余可输入字符不足2个的时候 不再增加
        {
            // An emoji is stored as a TextMeshPro sprite tag, which is why OnResetBtnClick removes
            // such a tag as one unit.
            InputField.text = InputField.text + "<sprite name=" + emojiSpriteName + ">";
        }
        SetTextColor(BulletChatSystem.Instance.CurSelectedColor);
    }


    /// <summary>
    /// Also records the colour as BulletChatSystem's current selection, which is what later edits
    /// and OnSendBtnClick read back. The four hex strings fill the corners of the text component's
    /// gradient preset.
    /// </summary>
    private void SetTextColor(ColorData colorData)
    {
        BulletChatSystem.Instance.CurSelectedColor = colorData;
        Debug.Log("文本颜色设置:" + colorData.ID);
        this.InputField.textComponent.colorGradientPreset.topLeft = ColorUtil.HexToColor(colorData.TopLeft);
        this.InputField.textComponent.colorGradientPreset.topRight = ColorUtil.HexToColor(colorData.TopRight);
        this.InputField.textComponent.colorGradientPreset.bottomLeft = ColorUtil.HexToColor(colorData.BottomLeft);
        this.InputField.textComponent.colorGradientPreset.bottomRight = ColorUtil.HexToColor(colorData.BottomRight);

        ReEnableInputFieldCom();
    }

    /// <summary>
    /// Turning the text component off and on again makes it go through its disable/enable cycle, so
    /// the edited gradient preset is picked up on screen.
    /// </summary>
    private void ReEnableInputFieldCom()
    {
        this.InputField.textComponent.enabled = false;
        this.InputField.textComponent.enabled = true;
    }

    /// <summary>
    /// The popup is set to Common before Show(false) hides the panel, so the common popup is the
    /// one ready when the panel is next shown.
    /// </summary>
    public void Awake()
    {
        Instance = this;
        ColorBtn.onClick.AddListener(OnColorBtnClick);
        EmojAndInputBtn.onClick.AddListener(OnEmojAndInputBtnClick);
        EmojiAndInputBtnStateCtrl = EmojAndInputBtn.GetComponent<EmojiAndInputBtnStateCtrl>();
        InputFieldBtn.onClick.AddListener(OnInputFieldBtnClick);
        ResetBtn.onClick.AddListener(OnResetBtnClick);
        // A delete from the common popup's input field removes one unit from this panel's field,
        // the same as the reset button.
        CommonInputPopUI.inputField.OnInputDeleteCallBack += OnResetBtnClick;
        SendBtn.onClick.AddListener(OnSendBtnClick);
        ShowPopUIType = ShowPopUIType.Common;
        CommonInputPopUI.OnInputStrFinishCallBack += AppendInputStr;  //弹出层操作结果处理
        EmojChoicePopUI.OnInputEmojiFinishCallBack += AppendInputEmoji;
        ColorChoicePopUI.OnSetTextColorCallBack += SetTextColor;

        BulletChatRecordInputManager.OnInputStrFinishCallBack += AppendInputStr;

        // The VR-mode subscription is made only for these two SDK models, and OnDestroy checks the
        // same condition before unsubscribing.
        if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.GVR || Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
        {
            VRViewManager.Instance.OnVRModeChanged += OnVRModeChanged;
        }

        Show(false);
    }


    private void OnVRModeChanged(bool isVR)
    {
        if (!isVR)
        {
            Show(false);
        }
    }

    /// <summary>
    /// Hiding also scales the VR keyboard to zero so it no longer shows.
    /// </summary>
    public void Show(bool isShow)
    {
        this.gameObject.SetActive(isShow);
        if (onBulletInputPanelShowCallBack != null)
        {
            onBulletInputPanelShowCallBack(isShow);
        }
        if (!isShow)
        {
            VRKeyboardUtil.Instance.transform.localScale = Vector3.zero;
        }
    }

    /// <summary>
    /// Mirrors every subscription made in Awake so the popups and VRViewManager stop calling into a
    /// destroyed panel.
    /// </summary>
    public void OnDestroy()
    {
        ColorBtn.onClick.RemoveListener(OnColorBtnClick);
        EmojAndInputBtn.onClick.RemoveListener(OnEmojAndInputBtnClick);
        InputFieldBtn.onClick.RemoveListener(OnInputFieldBtnClick);
        ResetBtn.onClick.RemoveListener(OnResetBtnClick);
        CommonInputPopUI.inputField.OnInputDeleteCallBack -= OnResetBtnClick;
        SendBtn.onClick.RemoveListener(OnSendBtnClick);
        CommonInputPopUI.OnInputStrFinishCallBack -= AppendInputStr;  //弹出层操作结果处理
        EmojChoicePopUI.OnInputEmojiFinishCallBack -= AppendInputEmoji;
        ColorChoicePopUI.OnSetTextColorCallBack -= SetTextColor;

        BulletChatRecordInputManager.OnInputStrFinishCallBack -= AppendInputStr;

        if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.GVR || Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
        {
            VRViewManager.Instance.OnVRModeChanged -= OnVRModeChanged;
        }
    }

    public void ShowKeyBoardUI()
    {
        Debug.Log("显示键盘UI");

    }

    private void OnColorBtnClick()
    {
        Debug.Log("颜色面板打开事件");
        ShowPopUIType = ShowPopUIType.Color;

    }

    /// <summary>
    /// Flips between the emoji and common popups, keeping the button's own state in step with the
    /// open popup. Any other button state leaves both unchanged.
    /// </summary>
    private void OnEmojAndInputBtnClick()
    {

        if (EmojiAndInputBtnStateCtrl.BtnStateType == BtnStateType.Common)
        {
            Debug.Log("表情面板打开事件");
            EmojiAndInputBtnStateCtrl.BtnStateType = BtnStateType.Emoji;
            ShowPopUIType = ShowPopUIType.Emoji;
        }
        else if (EmojiAndInputBtnStateCtrl.BtnStateType == BtnStateType.Emoji)
        {
            Debug.Log("普通输入面板打开事件");
            EmojiAndInputBtnStateCtrl.BtnStateType = BtnStateType.Common;
            ShowPopUIType = ShowPopUIType.Common;
        }
    }
    private void OnInputFieldBtnClick()
    {
        Debug.Log("普通输入面板打开事件");
        ShowPopUIType = ShowPopUIType.Common;
    }

    public void OnSoundBtnClick()
    {
        Debug.Log("语音识别按钮事件");

    }

    /// <summary>
    /// Deletes one unit from the end of the field; empty text is left alone.
    /// </summary>
    public void OnResetBtnClick()
    {
        Debug.Log("字符串删除");
        if (string.IsNullOrEmpty(InputField.text))
            return;
        int emojiIndex = InputField.text.LastIndexOf("<sprite name=");
        // The trailing sprite tag is dropped only when the first '>' after the last tag start is
        // the final character. "hi<sprite name=a>" becomes "hi", but "hi<sprite name=a>x" loses
        // only the "x".
        if (emojiIndex >= 0 && InputField.text.IndexOf('>', emojiIndex) == InputField.text.Length - 1)
        {
            InputField.text = InputField.text.Substring(0, emojiIndex);
        }
        else
        {
            InputField.text = InputField.text.Substring(0, InputField.text.Length - 1);
        }
        SetTextColor(BulletChatSystem.Instance.CurSelectedColor);
    }

    /// <summary>
    /// Empty text sends nothing. Otherwise the text is converted for the server, the CSS comes from
    /// the current colour, and the field is cleared before the panel hides.
    /// </summary>
    public void OnSendBtnClick()
    {
        Debug.Log("内容发送");
        if (string.IsNullOrEmpty(InputField.text))
            return;
        string parsedContent = BulletChatSystem.Instance.GetParsedContentForServer(InputField.text);
        string cssStyle = BulletChatSystem.Instance.GetCssStyle(BulletChatSystem.Instance.CurSelectedColor);
        BulletChatSystem.Instance.SendBulletMsg(parsedContent, cssStyle);
        InputField.text = "";
        Show(false);
    }
}
