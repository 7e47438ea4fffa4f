/*
 * Shows a colored text badge over a video thumbnail: Show stores the data, makes the CanvasGroup
 * opaque, tints the background from an HTML color string and sets the text, while Hide or null
 * data make it fully transparent. Awake starts it invisible and ignoring input, and neither Show
 * nor Hide turns raycasts back on, so the badge stays non-clickable.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using WelvaVan;

/// <summary>
/// 显示视频剪辑标记的文本
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class VideoThumbSuperScript : MonoBehaviour
{
    /// <summary>
    /// 用于做渐急效果
    /// </summary>
    private CanvasGroup canvasGroup;
    /// <summary>
    /// 剪辑文本
    /// </summary>
    public TextMeshProUGUI txtTitle;
    /// <summary>
    /// 背景
    /// </summary>
    public Image imgBackground;
    [SerializeField]
    private SuperScriptVo data;
    private void Awake()
    {
        txtTitle = transform.Find("script").GetComponent<TextMeshProUGUI>();
        imgBackground = GetComponent<Image>();
        canvasGroup = GetComponent<CanvasGroup>();
        canvasGroup.alpha = 0f;
        canvasGroup.blocksRaycasts = false;
        canvasGroup.interactable = false;
    }

    public void Hide()
    {
        // Hide or Show can run before Awake on an object that was never active, so the CanvasGroup
        // is fetched here if still missing.
        if (canvasGroup == null)
        {
            canvasGroup = GetComponent<CanvasGroup>();
        }
        canvasGroup.alpha = 0f;
    }

    public void Show(SuperScriptVo data)
    {
        this.data = data;
        if (canvasGroup == null)
        {
            canvasGroup = GetComponent<CanvasGroup>();
        }
        canvasGroup.alpha = 1f;
        if (data != null)
        {
            if (imgBackground != null && !string.IsNullOrEmpty(this.data.scriptColor))
            {
                ColorUtility.TryParseHtmlString(data.scriptColor, out var color);
                imgBackground.color = color;
            }
            txtTitle.text = data.scriptFont;
        }
        else
        {
            Hide();
        }
    }

    private void Update()
    {

    }
}
