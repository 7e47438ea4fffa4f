/*
 * Applies one of three stored RectTransform layouts to this UI element, chosen by the active
 * scene's name, each time the object is enabled. Awake caches the RectTransform, and OnEnable
 * calls SetMenuUIRectTransform, which maps the scene name to a layout and copies size, anchors,
 * pivot, rotation, scale and position onto the transform. In any scene other than the three named
 * ones, the transform is left untouched.
 */
using ZENNETO.StanderMobile.Utilites;
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class RectTransformInfo
{
    public Vector3 Pos;         //x,y,z

    /// <summary>
    /// Written to sizeDelta, so with stretched anchors these act as extra size beyond the anchor
    /// rectangle rather than as absolute width and height.
    /// </summary>
    public float Width, Height; //w,h

    public Vector2 Anchor_Min;          //锚点位置的Max 和  Min
    public Vector2 Anchor_Max;

    public Vector2 Pivot;       //Pivot

    /// <summary>
    /// Euler angles in degrees, turned into a quaternion when applied.
    /// </summary>
    public Vector3 Rotation;    //旋转角度

    public Vector3 Scale;       //缩放
}

public class PlayMenuUIPositionTool : MonoBehaviour
{

    public RectTransformInfo RectInfo_IMAX;
    public RectTransformInfo RectInfo_180;
    public RectTransformInfo RectInfo_360;

    RectTransform RectTran;

    void Awake()
    {
        RectTran = GetComponent<RectTransform>();
    }

    private void OnEnable()
    {
        SetMenuUIRectTransform();
    }

    public void SetMenuUIRectTransform()
    {
        RectTransformInfo rectInfo = null;

        Scene curScene = SceneManager.GetActiveScene();

        switch (curScene.name)
        {
            case "PlaySceneIMAX":
                rectInfo = RectInfo_IMAX;
                break;
            case "PlayScene180":
                rectInfo = RectInfo_180;
                break;
            case "PlayScene360":
                rectInfo = RectInfo_360;
                break;
        }
        
        if (rectInfo == null)
        {
            return;
        }

        // Covers a call made before Awake has run, for example on an object that has never been
        // active.
        if(RectTran == null)
        {
            RectTran = GetComponent<RectTransform>();
        }

        RectTran.sizeDelta = new Vector2(rectInfo.Width, rectInfo.Height);
        RectTran.anchorMin = rectInfo.Anchor_Min;
        RectTran.anchorMax = rectInfo.Anchor_Max;
        RectTran.pivot = rectInfo.Pivot;
        RectTran.localRotation = Quaternion.Euler(rectInfo.Rotation);
        RectTran.localScale = rectInfo.Scale;
        // Set last so that the final local position equals Pos, whatever shift the earlier size,
        // anchor and pivot changes caused.
        RectTran.localPosition = rectInfo.Pos;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
