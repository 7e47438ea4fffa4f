/*
 * Runs a login chain for testing: Start reads the device model from the BuildConfig resource, then
 * LoginEDS, LoginEPG, Authenticate and VRVodDetail each start only after the previous step
 * succeeds. Any failed step ends the chain without a message. The detail reply arrives through
 * detailCallbackEvent and is stored in Global as CurrentVODDetail.
 */
using UnityEngine;
using ZENNETO.StanderMobile.Utilites ;
using WelvaVan;
using SydeviaSDK.Network;
using LitJson;

public class TestScene : MonoBehaviour
{
    private void OnLoginEdsHandler(bool success, string error, object data, HttpHelperRequest request, HttpHelperResponse response)
    {
        if (success)
        {
            APIHelper.Instance.LoginEPG(OnLoginEPGHandler);
        }
    }
    private void OnLoginEPGHandler(bool success, string error, object data, HttpHelperRequest request, HttpHelperResponse response)
    {
        if (success)
        {
            Debug.Log("登录成功");
            APIHelper.Instance.Authenticate(OnAuthenticateHandler);
        }
    }
    private void OnAuthenticateHandler(bool success, string error, object data, HttpHelperRequest request, HttpHelperResponse response)
    {
        if (success)
        {
            // The handler is subscribed before VRVodDetail is called, so the reply is not missed.
            APIHelper.Instance.detailCallbackEvent += OnDetailHandler;
            Debug.Log("认证成功!");
            APIHelper.Instance.VRVodDetail("126122720");
            
        }
    }
    private void OnDetailHandler(bool success, string error, object data, HttpHelperRequest request, HttpHelperResponse response)
    {
        if (success)
        {

            // The handler is removed only on success; after a failed reply it stays subscribed and
            // handles the next detail event.
            APIHelper.Instance.detailCallbackEvent -= OnDetailHandler;
            Debug.Log("详情完成");

            Singleton<Global>.Instance.CurrentVODDetail = data as VRVodDetailRespVo;
        }
    }
    //开始播放
    private void OnPlayHandler(bool success, string error, object data, HttpHelperRequest request, HttpHelperResponse response)
    {
        if (success)
        {
            PlayVodRespVo vo = data as PlayVodRespVo;
            // The server's playURL is replaced with a fixed test video before the info is stored
            // and the IMAX play scene is loaded.
            vo.playURL = "https://cdn.example/TestVideoType/Normal2D.mp4";
            
            Singleton<Global>.Instance.CurrentVideoPlayinfo = vo;
            UnityEngine.SceneManagement.SceneManager.LoadScene("PlaySceneIMAX");
            Debug.Log("播放鉴权" + (vo).playURL);
        }
    }
    void Start()
    {
        // BuildConfig must be a TextAsset whose JSON has a device_model integer, which is cast to
        // EquipmentModel; a missing resource or key throws before login starts.
        JsonData hardType = JsonMapper.ToObject((Resources.Load("BuildConfig") as TextAsset).text);
        SDKGlobalManager.Instance.sdkDefaultModel = (EquipmentModel)int.Parse(hardType["device_model"].ToString());

        APIHelper.Instance.LoginEDS(OnLoginEdsHandler);

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
