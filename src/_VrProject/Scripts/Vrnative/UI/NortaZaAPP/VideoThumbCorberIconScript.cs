/*
 * Shows or hides a thumbnail's corner badge through a CanvasGroup, fills its TextMeshPro label
 * from a type code and a value, and sets the badge's RectTransform width to fit the text. Awake
 * binds the label child and the background Image, and Start caches the CanvasGroup. Show and Hide
 * look the CanvasGroup up themselves if Start has not run yet. Show falls back to Hide whenever
 * the text it produces is null or empty.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class VideoThumbCorberIconScript : MonoBehaviour
{
    #region 隐藏变量

    private CanvasGroup canvasGroup;

    #endregion

    #region 可视化变量

    //文字
    public TextMeshProUGUI txtTitle;

    public Image imgBackground;


    #endregion

    #region Unity回调接口

    void Awake()
    {
        // GetComponent is called straight on the Find result, so the prefab needs a child named
        // "script" holding the label.
        txtTitle = transform.Find("script").GetComponent<TextMeshProUGUI>();

        imgBackground = GetComponent<Image>();
    }

    void Start()
    {
        canvasGroup = this.GetComponent<CanvasGroup>();
    }

    public void Hide()
    {
        // The lazy lookup lets Hide work even when it is called before Start has cached the
        // CanvasGroup.
        if (canvasGroup == null)
        {
            canvasGroup = GetComponent<CanvasGroup>();
        }
        canvasGroup.alpha = 0;
        canvasGroup.blocksRaycasts = false;
        canvasGroup.interactable = false;
    }

    public void Show(string corberIconType, string corberIconValue)
    {
        if (canvasGroup == null)
        {
            canvasGroup = GetComponent<CanvasGroup>();
        }
        canvasGroup.alpha = 1;
        canvasGroup.blocksRaycasts = false;
        canvasGroup.interactable = true;

        //根据values生成文本
        string content = "";
        // This default width is kept for type "2", and for type "1" when its value is empty.
        float maxlen = 150;
        switch (corberIconType)
        {
            case "1":
                if (!string.IsNullOrEmpty(corberIconValue))
                {
                    // Type "1" treats the value as whole seconds, and Int32.Parse throws on
                    // non-numeric text. For example, 3725 gives 1 hour, 2 minutes and 5 seconds,
                    // shown as "01:02:05".
                    int iSrcDuration = Int32.Parse(corberIconValue);
                    int iHour = iSrcDuration / 3600;
                    int iMin = (iSrcDuration % 3600) / 60;
                    int iSeconds = (iSrcDuration % 3600) % 60;
                    content = string.Format("{0:d2}", iHour) + ":" + string.Format("{0:d2}", iMin) + ":" + string.Format("{0:d2}", iSeconds);
                    // 数字位置特殊计算
                    maxlen = (txtTitle.fontSize >= 30) ? 130 : 110;
                }
                break;
            case "2":
                content = corberIconValue;
                break;
            case "3":
                content = corberIconValue;
                // Width is 25 units per character once the text is longer than six characters. An
                // 8-character value gets 200, a 7-character one gets 175, and shorter text gets
                // 180.
                maxlen = content != null && content.Length > 6 ? content.Length * 25 : 180;
                break;
            case "4":
                content = corberIconValue;
                maxlen = content != null && content.Length > 6 ? content.Length * 25 : 180;
                break;
            default:
                content = corberIconValue;
                maxlen = content != null && content.Length > 6 ? content.Length * 25 : 180;
                break;
        }

        //背景图处理
        if (string.IsNullOrEmpty(content))
        {
            this.Hide();//没有传过来角标的值，直接将节目集数隐藏
        }
        else
        {
            // The background is made fully transparent, so only the text is visible.
            Color color = new Color32(0, 0, 0, 0);
            if (imgBackground != null)
                imgBackground.color = color;

            txtTitle.text = content;

            //背景长度处理
            RectTransform rt = transform.GetComponent<RectTransform>();
            // Only the width changes; the height keeps its current value.
            rt.sizeDelta = new Vector2(maxlen, rt.sizeDelta.y);
            txtTitle.alignment = TextAlignmentOptions.Left;// 左
        }
    }

    #endregion
}
