/*
 * Runs the bullet-chat input bar, where buttons choose which panel is shown: common keyboard
 * input, emoji, colour or recording. Each panel reports back through a callback that appends text,
 * appends an emoji sprite tag or changes the colour. Appended text is first cut to the room that
 * BulletChatSystem reports, and every edit reapplies the current colour gradient. Send converts
 * the text and colour through BulletChatSystem, sends them, clears the field and hides the bar.
 * Awake sets the static Instance and wires every listener, and OnDestroy removes them.
 */
using DORRONORCommon;
using ZENNETO.StanderMobile.Utilites;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class NakeBulletChatInputUI : MonoBehaviour
{
    public static NakeBulletChatInputUI Instance;
    public Button EmojAndInputBtn;
    public Button RecordBtn;
    public Button ColorBtn;
    public NakeInputField NakeInputField;
    public Button DeleteBtn;
    public Button SendBtn;
    public NakeColorChoicePopUI NakeColorChoicePopUI;
    public NakeEmojiChoicePopUI NakeEmojChoicePopUI;
    public NakeCommonInputPopUI NakeCommonInputPopUI;
    public NakeSoundPanel NakeSoundPanel;
    public NakeRecordInputManager NakeRecordInputManager;
    EmojiAndInputBtnStateCtrl EmojiAndInputBtnStateCtrl;
    ShowPopUIType showPopUIType;
    public ShowPopUIType ShowPopUIType
    {
        get
        {
            return showPopUIType;
        }

        // Setting this shows the matching panel and hides the others, and leaves
        // IsSwitchingToCommomInput true only when the value is Common.
        set
        {
            showPopUIType = value;
            IsSwitchingToCommomInput = false;
            if(value== ShowPopUIType.Common)
            {
                IsSwitchingToCommomInput = true;
            }
            SwitchPopUIType(value);
        }
    }

    //触发键盘输入时，表情按键和输入按键是图标状态切换默认为显示输入图标，此时表情按键应该处于打开表情面板的时机，而键盘按键是处于拉起键盘的时机，此时打开表情面板除了渲染相关逻辑可噢，就无他了
    // 故此增加标志位；当带触发键盘输入时，此时处于true， 当隐藏键盘时处于false
    public bool IsSwitchingToCommomInput;
    private void SwitchPopUIType(ShowPopUIType showPopUIType)
    {
        // All four panels are driven from one value, so at most one is shown; the common panel
        // goes through ActiveInput instead of SetActive.
        NakeEmojChoicePopUI.gameObject.SetActive(showPopUIType == ShowPopUIType.Emoji);
        NakeCommonInputPopUI.ActiveInput(showPopUIType == ShowPopUIType.Common);
        NakeColorChoicePopUI.gameObject.SetActive(showPopUIType == ShowPopUIType.Color);
        NakeSoundPanel.gameObject.SetActive(showPopUIType == ShowPopUIType.Record);
    }

    private void AppendInputStr(string str)
    {
        Debug.Log("文本输入框字符串拼接:"+ str);
        int canInputLength= BulletChatSystem.Instance.ComputeCanInputStr(NakeInputField.Text);

        // ComputeCanInputStr gives the room left in the current text, and a longer string is cut
        // to fit; with room for 3, "hello" appends "hel".
        string appendStr = str.Length > canInputLength ? str.Substring(0, canInputLength) : str;
        NakeInputField.Text=NakeInputField.Text + appendStr;

        SetTextColor(BulletChatSystem.Instance.CurSelectedColor);

    }

    private void AppendInputEmoji(string emojiSpriteName)
    {
        Debug.Log("表情字符输入处理:" + emojiSpriteName);
        // The sprite tag is added only when ComputeCanInputStr reports at least 2; otherwise the
        // pick is dropped, but the colour is still reapplied.
        if (BulletChatSystem.Instance.ComputeCanInputStr(NakeInputField.Text) >= 2)
        {
            NakeInputField.Text = NakeInputField.Text + "<sprite name=" + emojiSpriteName + ">";
        }
        SetTextColor(BulletChatSystem.Instance.CurSelectedColor);
    }
    private void OnEnable()
    {
        // Reapplies the stored colour each time the bar becomes active.
        SetTextColor(BulletChatSystem.Instance.CurSelectedColor);

    }
    private void SetTextColor(ColorData colorData)
    {
        Debug.Log("文本颜色设置:"+colorData.ID);
        // Stores the colour as the shared current selection, then copies its four corner hex
        // values into the text's gradient preset.
        BulletChatSystem.Instance.CurSelectedColor = colorData;
        NakeInputField.ContentText.colorGradientPreset.topLeft = ColorUtil.HexToColor(colorData.TopLeft);
        NakeInputField.ContentText.colorGradientPreset.topRight = ColorUtil.HexToColor(colorData.TopRight);
        NakeInputField.ContentText.colorGradientPreset.bottomLeft = ColorUtil.HexToColor(colorData.BottomLeft);
        NakeInputField.ContentText.colorGradientPreset.bottomRight =ColorUtil.HexToColor(colorData.BottomRight);

        ReEnableInputFieldCom();
    }

    private void ReEnableInputFieldCom()
    {
        // Turning the text component off and back on refreshes it, so the edited gradient preset
        // shows.
        NakeInputField.ContentText.enabled = false;
        NakeInputField.ContentText.enabled = true;
    }
    private void Awake()
    {
        Instance = this;
        ColorBtn.onClick.AddListener(OnColorBtnClick);
        EmojAndInputBtn.onClick.AddListener(OnEmojiAndTextBtnClick);
        EmojiAndInputBtnStateCtrl = EmojAndInputBtn.GetComponent<EmojiAndInputBtnStateCtrl>();
        DeleteBtn.onClick.AddListener(OnDeleteBtnClick);
        SendBtn.onClick.AddListener(OnSendBtnClick);
        RecordBtn.onClick.AddListener(OnRecordBtnClick);

        // The bar starts in common input mode, and Show(false) at the end leaves it hidden until
        // Show(true) is called.
        ShowPopUIType = ShowPopUIType.Common;

        NakeCommonInputPopUI.OnInputStrFinishCallBack += AppendInputStr;
        NakeEmojChoicePopUI.OnInputEmojiFinishCallBack += AppendInputEmoji;
        NakeColorChoicePopUI.OnSetTextColorCallBack += SetTextColor;
        NakeRecordInputManager.OnInputStrFinishCallBack += AppendInputStr;


        // The VR-mode event is used only for the GVR and GVRSDK models, and OnDestroy repeats the
        // same check to unsubscribe.
        if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.GVR || Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
        {
            VRViewManager.Instance.OnVRModeChanged += OnVRModeChanged;
        }
        Show(false);
    }

    private void OnVRModeChanged(bool isVR)
    {
        // Entering VR hides the bar, while leaving VR does not show it again.
        if (isVR)
        {
            Show(false);
        }
    }
    public void Show(bool isShow)
    {
        gameObject.SetActive(isShow);
    }
    private void OnDestroy()
    {
        EmojAndInputBtn.onClick.RemoveListener(OnEmojiAndTextBtnClick);
        RecordBtn.onClick.RemoveListener(OnRecordBtnClick);
        ColorBtn.onClick.RemoveListener(OnColorBtnClick);

        DeleteBtn.onClick.RemoveListener(OnDeleteBtnClick);
        SendBtn.onClick.RemoveListener(OnSendBtnClick);
        NakeCommonInputPopUI.OnInputStrFinishCallBack -= AppendInputStr;
        NakeEmojChoicePopUI.OnInputEmojiFinishCallBack -= AppendInputEmoji;
        NakeColorChoicePopUI.OnSetTextColorCallBack-= SetTextColor;
        NakeRecordInputManager.OnInputStrFinishCallBack-= AppendInputStr;

        if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.GVR || Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
        {
            VRViewManager.Instance.OnVRModeChanged -= OnVRModeChanged;
        }
    }
    private void OnSendBtnClick()
    {
        // Empty text sends nothing and leaves the bar open.
        if (string.IsNullOrEmpty(NakeInputField.Text))
        {
            return;
        }
        // The text is converted for the server and paired with the CSS style of the current
        // colour; the field is cleared and the bar hidden only after sending.
        string contVal= BulletChatSystem.Instance.GetParsedContentForServer(NakeInputField.Text);
        string style = BulletChatSystem.Instance.GetCssStyle(BulletChatSystem.Instance.CurSelectedColor);
        BulletChatSystem.Instance.SendBulletMsg(contVal, style);
        NakeInputField.Text = "";
        Show(false);
    }
    private void OnDeleteBtnClick()
    {
        Debug.Log("字符串删除");
        if (string.IsNullOrEmpty(NakeInputField.Text))
        {
            return;
        }
        // Delete removes a whole emoji tag when the text ends in one, meaning the first '>' after
        // the last "<sprite name=" is the final character. So "hi<sprite name=a>" becomes "hi",
        // while "hi" becomes "h".
        int emojiIndex = NakeInputField.Text.LastIndexOf("<sprite name=");
        //判断是否为表情字符串
        if (emojiIndex >= 0 && NakeInputField.Text.IndexOf('>', emojiIndex) == NakeInputField.Text.Length - 1)
        {
            NakeInputField.Text = NakeInputField.Text.Substring(0, emojiIndex);
        }
        else
        {
            NakeInputField.Text = NakeInputField.Text.Substring(0, NakeInputField.Text.Length - 1);
        }

             SetTextColor(BulletChatSystem.Instance.CurSelectedColor);
    }

    private void OnColorBtnClick()
    {
        Debug.Log("颜色面板打开事件");
        ShowPopUIType = ShowPopUIType.Color;
    }

    private void OnRecordBtnClick()
    {
         ShowPopUIType = ShowPopUIType.Record;
    }

    public void SetEmojiAndTextBtnStateToCom()
    {
        // Lets other code reset the emoji/input button to its Common state without changing which
        // panel is shown.
        EmojiAndInputBtnStateCtrl.BtnStateType = BtnStateType.Common;
    }

    private void OnEmojiAndTextBtnClick()
    {
     
        // The button toggles between the two states: Common opens the emoji panel, Emoji returns
        // to common input, and any other state does nothing.
        if (EmojiAndInputBtnStateCtrl.BtnStateType == BtnStateType.Common)
        {
            Debug.Log("表情面板打开事件");
            EmojiAndInputBtnStateCtrl.BtnStateType = BtnStateType.Emoji;
            ShowPopUIType = ShowPopUIType.Emoji;
            return;
        }
        if (EmojiAndInputBtnStateCtrl.BtnStateType == BtnStateType.Emoji)
        {
            Debug.Log("普通输入面板打开事件");
            EmojiAndInputBtnStateCtrl.BtnStateType = BtnStateType.Common;
            ShowPopUIType = ShowPopUIType.Common;
        }
    }
}
