/*
 * Shows one received bullet message in a TextMeshPro label: a marker image when the message is the
 * user's own, a VIP badge when vipType is non-zero, emoji IDs converted to sprite tags through
 * BulletChatSystem, and a color read from the message's cssStyle JSON. The JSON fields match the
 * ones BulletChatSystem.GetCssStyle writes.
 */
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using WelvaVan;

public class BulletMsgUI : MonoBehaviour
{
    public Image botImg;
    public Image vipImg;
    public TextMeshProUGUI ConText;

    BulletContentData bulletContentData;
    public void Init(BulletContentData bulletContentData)
    {
        this.bulletContentData = bulletContentData;
        botImg.enabled = bulletContentData.isSelf;
        vipImg.gameObject.SetActive(bulletContentData.vipType == 0 ? false : true);
        ConText.text = BulletChatSystem.Instance.GetParsedContentForClient(bulletContentData.content);
        
        SetContentColor(bulletContentData.cssStyle);
    }

    /// <summary>
    /// An empty startColor means a solid color, so all four corners use color. Otherwise startColor
    /// fills the top corners and endColor the bottom, giving a vertical gradient. centerColor is
    /// parsed but not used.
    /// </summary>
    private void SetContentColor(string colorStr)
    {
        //json数据解析
        //"startColor":"#xxxxxx",     // 起始颜色值
        //"centerColor":"#xxxxxx",    // 中间颜色值
        //"endColor":"#xxxxxx",       // 结尾颜色值
        //"color":"#xxxxxx",          // 颜色值

        ColorConfigInfo colorInfo = JsonConvert.DeserializeObject<ColorConfigInfo>(colorStr);
        ConText.colorGradientPreset = ScriptableObject.CreateInstance<TMP_ColorGradient>();//每条弹幕用自己的渐变，不改各弹幕共用的预设
        if(string.IsNullOrEmpty(colorInfo.startColor))
        {
            ConText.colorGradientPreset.topLeft = colorInfo.color.HexToColor();
            ConText.colorGradientPreset.topRight = colorInfo.color.HexToColor();
            ConText.colorGradientPreset.bottomLeft = colorInfo.color.HexToColor();
            ConText.colorGradientPreset.bottomRight = colorInfo.color.HexToColor();
        }
        else
        {
            ConText.colorGradientPreset.topLeft = colorInfo.startColor.HexToColor();
            ConText.colorGradientPreset.topRight = colorInfo.startColor.HexToColor();
            ConText.colorGradientPreset.bottomLeft = colorInfo.endColor.HexToColor();
            ConText.colorGradientPreset.bottomRight = colorInfo.endColor.HexToColor();
        }
    }

    


}
