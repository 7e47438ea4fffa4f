/*
 * Prepares the login scene and has ChannelMasterManager load or rebuild the channel list. Awake
 * sets landscape orientation for the GVR model types and, for GVR, also picks the VR or 2D view.
 * Start loads channels if none exist yet and subscribes RefreshEPGData to a static event that
 * other code can invoke to rebuild an existing list. When the manager isn't found, one retry is
 * made a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZENNETO.StanderMobile.Utilites;
using ZENNETO.StanderMobile.AndroidInterface;

public class EPGLoginDataManager : MonoBehaviour
{
    /// <summary>
    /// 加载EPG数据的委托
    /// </summary>
    public static System.Action RefreshEPGDataEvent;

    void Awake()
    {
        Singleton<MessageBox>.Instance.ShowStackPeekMsgBox();

        // For GVR, a stored model type of VR or 2D selects the view mode, and any other value
        // leaves the mode unchanged.
        if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVR)
        {
            Screen.orientation = ScreenOrientation.LandscapeLeft;

            string modelType = Singleton<AndroidInterface>.Instance.ReadString(PlayerPrefsKeys.ZJModelType.ToString());

            switch (modelType)
            {
                case "VR":
                    {
                        VRViewManager.Instance.SetMode(true);
                    }
                    break;
                case "2D":
                    {
                        VRViewManager.Instance.SetMode(false);
                    }
                    break;

            }
        }
        else if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
        {


            Screen.orientation = ScreenOrientation.LandscapeLeft;
        }
        else
        {
            //升级提示开关
            if (Singleton<Global>.Instance.UpdataModel == 1 ||
                Singleton<Global>.Instance.UpdataModel == 2)
            {
                Debug.LogError("QL ————————>  开启升级提示面板");
            }
        }
    }

    void Start()
    {
        LoadEPGData();
        // The event is static, so OnDestroy has to remove this handler, or the event would keep
        // pointing at a destroyed component.
        RefreshEPGDataEvent += RefreshEPGData;
    }

    void OnDestroy()
    {
        RefreshEPGDataEvent -= RefreshEPGData;
    }

    /// <summary>
    /// 刷新EPG数据界面
    /// </summary>
    public void RefreshEPGData()
    {
        Debug.LogError("QL ——————> 加载EPG数据   111111111");
        // This path runs only when channels already exist; when there are none, LoadEPGData is the
        // path that loads them.
        if (Singleton<Global>.Instance.totalChannelItems >= 1)
        {

            ChannelMasterManager cmm = GameObject.FindObjectOfType<ChannelMasterManager>();
            if (cmm != null)
            {
                Debug.LogError("QL ——————> 加载EPG数据   222222222");
                cmm.DestructionChannelList();
                // The refresh waits one second, starting after the current list has been torn
                // down.
                StartCoroutine(ReFindChannelMasterManager());
            }
            else
            {
                StartCoroutine(ReFindChannelMasterManager());
            }
        }
    }

    public void LoadEPGData()
    {
        if (Singleton<Global>.Instance.totalChannelItems < 1)
        {

            ChannelMasterManager cmm = GameObject.FindObjectOfType<ChannelMasterManager>();
            if (cmm != null)
            {
                Debug.LogError("QL ——————> 登录成功  加载EPG数据");
                cmm.RefreshChannelList();
            }
            else
            {
                Debug.LogError("QL ——————> 登录成功  延迟  加载EPG数据");
                StartCoroutine(ReFindChannelMasterManager());
            }
        }
    }

    IEnumerator ReFindChannelMasterManager()
    {
        // This is a single retry: if the manager still isn't found after one second, no channels
        // are loaded.
        yield return new WaitForSeconds(1.0f);
        ChannelMasterManager cmm = GameObject.FindObjectOfType<ChannelMasterManager>();
        if (cmm != null)
        {
            cmm.RefreshChannelList();
        }
    }
}
