using TMPro;
using UnityEngine;

/// <summary>
/// 频道按钮文字的倒影：同标题文字，选中时变亮
/// </summary>
public class ReflectionController : MonoBehaviour
{
    public TextMeshProUGUI reflectionText;
    public float normalAlpha = 0.2f;
    public float highlightAlpha = 0.5f;

    public void InitializedReflectionTexMesh()
    {
        reflectionText.text = GetComponentInParent<ChannelNaviListItem>().titleTxt.text;
    }

    public void AlphaChangeFalse()
    {
        SetAlpha(normalAlpha);
    }

    public void AlphaChangeTrue()
    {
        SetAlpha(highlightAlpha);
    }

    void SetAlpha(float alpha)
    {
        Color color = reflectionText.color;
        color.a = alpha;
        reflectionText.color = color;
    }
}
