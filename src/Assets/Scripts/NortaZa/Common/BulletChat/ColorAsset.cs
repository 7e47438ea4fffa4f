using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ColorData
{   
    /// <summary>
    /// ID
    /// </summary>
    public string ID;
    /// <summary>
    /// 颜色配置名称
    /// </summary>
    public string Name;
    /// <summary>
    /// 用来展示的Sprite
    /// </summary>
    public Sprite Sprite;
    /// <summary>
    ///  左上色块颜色值
    /// </summary>
    public string TopLeft;
    /// <summary>
    /// 右上色块颜色值
    /// </summary>
    public string TopRight;
    /// <summary>
    /// 左下色块颜色值
    /// </summary>
    public string BottomLeft;
    /// <summary>
    /// 右下色块颜色值
    /// </summary>
    public string BottomRight;
}

[System.Serializable]
public class ColorConfigInfo
{
    /// <summary>
    /// "color":"#xxxxxx",          // 颜色值
    /// </summary>
    public string color { get; set; }
    /// <summary>
    /// "startColor":"#xxxxxx",     // 起始颜色值
    /// </summary>
    public string startColor { get; set; }
    /// <summary>
    /// "centerColor":"#xxxxxx",    // 中间颜色值
    /// </summary>
    public string centerColor { get; set; }
    /// <summary>
    /// "endColor":"#xxxxxx",       // 结尾颜色值
    /// </summary>
    public string endColor { get; set; }
}

public class ColorAsset : ScriptableObject
{
    public void AddColor(string id, string name, Sprite sprite, string topLeft, string topRight, string botLeft, string botRight)
    {
        ColorData data = new ColorData();
        data.ID = id;
        data.Name = name;
        data.Sprite = sprite;
        data.TopLeft = topLeft;
        data.TopRight = topRight;
        data.BottomLeft = botLeft;
        data.BottomRight = botRight;
        colorDatas.Add(data);
    }
    public List<ColorData> colorDatas = new List<ColorData>();
}
