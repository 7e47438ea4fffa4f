/*
 * Displays text that is entered elsewhere: the Text setter writes the shown label, Update shows
 * the placeholder only while that label is empty, and a click tells NakeBulletChatInputUI to open
 * the Common popup and reset the emoji and text button state.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class NakeInputField : MonoBehaviour
{
    public Button InputBtn;
    /// <summary>
    /// 显示的输入的文本
    /// </summary>
    public TextMeshProUGUI ContentText;
    /// <summary>
    /// 占位符
    /// </summary>
    public TextMeshProUGUI PlaceHanderText;
    private string text;
    public string Text
    {
        get
        {
            return text;
        }
        set
        {
            text = value;
            ContentText.text = value;
            // Disabling and re-enabling the label makes it refresh with the new value.
            ContentText.enabled = false;
            ContentText.enabled = true;
        }
    }
    private void Awake()
    {
        InputBtn.onClick.AddListener(OnInputBtnClick);
    }
    private void OnDestroy()
    {
        InputBtn.onClick.RemoveListener(OnInputBtnClick);
    }

    private void OnInputBtnClick()
    {
        if (NakeBulletChatInputUI.Instance)
        {
            NakeBulletChatInputUI.Instance.ShowPopUIType = ShowPopUIType.Common;
            NakeBulletChatInputUI.Instance.SetEmojiAndTextBtnStateToCom();
        }
    }

    private void Update()
    {
        // Checks ContentText.text rather than the Text field, and calls SetActive only when the
        // state must change.
        if (string.IsNullOrEmpty(ContentText.text))
        {
            if (!PlaceHanderText.gameObject.activeSelf)
            {
                PlaceHanderText.gameObject.SetActive(true);
            }
        }
        else
        {
            if (PlaceHanderText.gameObject.activeSelf)
            {
                PlaceHanderText.gameObject.SetActive(false);
            }
        }
    }
}
