/*
 * Sets up stereo playback once, at Start. It maps the current VOD's play-type number to a
 * VideoFormat and sets the global shader flags _isLeftRight and _isUpDown from that format's name.
 * It then narrows each eye camera's culling mask so that camera skips the other eye's layer.
 */
using ZENNETO.StanderMobile.Utilites;
using UnityEngine;

public class SetPlayModel : MonoBehaviour
{
    VideoFormat currentVideoType;

    private void Start()
    {
        // int.Parse throws if zjVrPlayType is not an integer; a number outside VideoFormat leaves
        // currentVideoType at its default enum value.
        int type = int.Parse(Singleton<Global>.Instance.PlaySceneCurrentVODDetail.vodInfo.zjVrPlayType);

        if (System.Enum.IsDefined(typeof(VideoFormat), type))
        {
            currentVideoType = (VideoFormat)System.Enum.ToObject(typeof(VideoFormat), type);
        }

        string videoTypeName = currentVideoType.ToString();

        Debug.Log("Sam---> currentVideoType = " + videoTypeName);

        if (videoTypeName.Contains("3DLR"))
        {
            Shader.SetGlobalInt("_isLeftRight", 1);
            Shader.SetGlobalInt("_isUpDown", 0);
        }
        else if (videoTypeName.Contains("3DUD"))
        {
            Shader.SetGlobalInt("_isLeftRight", 0);
            Shader.SetGlobalInt("_isUpDown", 1);
        }
        else
        {
            Shader.SetGlobalInt("_isLeftRight", 0);
            Shader.SetGlobalInt("_isUpDown", 0);
        }

        Camera leftCamera = Singleton<SDKGlobalManager>.Instance.leftCamera;

        if (leftCamera)
        {
            // Clears only the RightEye bit: if that layer were 9, 1 << 9 is 512, and the mask
            // loses exactly that bit.
            leftCamera.cullingMask = leftCamera.cullingMask & (~(1 << LayerMask.NameToLayer("RightEye")));
        }

        Camera rightCamera = Singleton<SDKGlobalManager>.Instance.rightCamera;

        if (rightCamera)
        {
            rightCamera.cullingMask = rightCamera.cullingMask & (~(1 << LayerMask.NameToLayer("LeftEye")));
        }
    }

}
