/*
 * Resizes this RawImage's RectTransform so its texture keeps its aspect ratio while covering a
 * fixed 413 by 720 view. Init schedules the work 0.1 seconds later, and the work uses the rawImg
 * fetched in Start.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 图片自动设置宽高脚本思路
/// 挂载到rawimg上  rawimg的宽高设置成原图尺寸   定好与rawimg同等比例视图的宽高 利用比例值算出rawimg的宽高与视图的公因式
/// 
/// </summary>

public class RAWImageScale : MonoBehaviour
{
    RawImage rawImg;
    float rawx;
    float rawy;
    RectTransform rtf;
    float rtfw;
    float rtfh;
    //视图宽高
    public static float x;
    public static float y;
 
    void Start()
    {
    rawImg = this.GetComponent<RawImage>() ;//自动获取rawimg     
        

    }

    public void  Init()
    {
        // Compare reads rawImg, which is set in Start, so Init must be called after Start has run.
        Invoke("Compare", 0.1f);
    }

    void Compare()
    {
        rtf = GetComponent<RectTransform>();//获取RectTransform
        //获取rawimg图片原始尺寸
        rawImg.SetNativeSize();
        rawx = rawImg.texture.width;
        rawy = rawImg.texture.height;
        Debug.LogError(rawImg.texture);
        //视图与图片尺寸比值
        float b_y = 720f / rawy;
        float b_x = 413f / rawx;
        // The larger ratio is kept so that both sides reach the view. For example, an 826x720
        // texture gives ratios of 1 and 0.5 and stays 826x720.
        if (b_y >= b_x)
        {
            rtfw = rawx * b_y;
            rtfh = rawy * b_y;
        }
        else
        {
            rtfw = rawx * b_x;
            rtfh = rawy * b_x;
      
        }
        //给比例公因式
        rtf.sizeDelta = new Vector2(rtfw, rtfh);
    }
}
