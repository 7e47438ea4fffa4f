/*
 * Draws an immediate-mode test panel of buttons, each of which sends one APIHelper request through
 * its singleton and logs what the callback reports. OnGUI builds two side-by-side columns. The
 * left column holds the numbered login steps, the heartbeat and the content queries. The right
 * column holds the product calls and several buttons that have no handler. Results go only to the
 * Unity console, and the component keeps no state between clicks.
 */
using ZENNETO.StanderMobile.Utilites;
using Newtonsoft.Json;
using UnityEngine;
using SydeviaSDK.Network;
using WelvaVan;

/// <summary>
/// API工具类使用范例
/// </summary>
public class APIToolExample : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {

    }

    /// <summary>
    /// Unity can call OnGUI several times per frame, and a button returns true only on the pass
    /// that handles the click. Each Begin call below must be matched by its End call in the same
    /// order on every pass, or the layout groups fall out of step.
    /// </summary>
    private void OnGUI()
    {
        GUILayout.BeginHorizontal();
        GUILayout.BeginVertical();
        if (GUILayout.Button("Step1 登录EDS"))
        {
            // Besides the success flag and message, this handler serializes the response headers
            // to JSON so they can be inspected in the log.
            APIHelper.Instance.LoginEDS((success, message, data,request,response )=> {
                Debug.Log(success + message);
                Debug.Log(JsonConvert.SerializeObject(response.headers));
            });
        }
        if (GUILayout.Button("Step2 登录EPG"))
        {
            // A null callback is passed here, so this button logs nothing about the outcome.
            APIHelper.Instance.LoginEPG(null);
        }

        if (GUILayout.Button("Step3 认证Authenticate"))
        {
            APIHelper.Instance.Authenticate((success, message, data, request, response) => {
                Debug.Log(success + message);
            });
        }

        if(GUILayout.Button("HeartBit"))
        {
            APIHelper.Instance.HeartBit((bool success,string message,object data, HttpHelperRequest request, HttpHelperResponse response)=> {
                Debug.Log(success + " " + message);
                

            });
        }
        if (GUILayout.Button("获取频道列表"))
        {
            APIHelper.Instance.GetVRChannelSequence((bool success,string message, object data, HttpHelperRequest request, HttpHelperResponse response) => {
                Debug.Log("得到栏目列表" + success + " " + message);
            });
        }
        if (GUILayout.Button("获取栏目内容列表"))
        {
            // This overload's callback takes an extra int index parameter, and the trailing 0 and
            // 18 are passed through unchanged.
            APIHelper.Instance.VRContentList("catauto2000062256", (bool success, string message, object data, HttpHelperRequest request, HttpHelperResponse response, int index) =>
            {
                Debug.Log("得到栏目内容列表" + success + " " + message);
            },0,18);
        }
        if (GUILayout.Button("栏目下换一批内容接口"))
        {
            APIHelper.Instance.VRRefreshVodList("catauto2000124953", 6, 6, (bool success, string message,object data, HttpHelperRequest request, HttpHelperResponse response) =>
            {
                Debug.Log("换一批内容接口"+success+" "+message+ "   ");
            });
        }

        if (GUILayout.Button("猜你爱看接口"))
        {
            APIHelper.Instance.GetLikeRecommendEx("164333607", (bool success,string message,object data, HttpHelperRequest request, HttpHelperResponse response) => {
                Debug.Log("猜你喜欢接口--" + success + message);
            }, 0,4);
        }

        GUILayout.EndVertical();
        GUILayout.BeginVertical();

        // The return values of these three buttons are not checked, so clicking them does nothing.
        GUILayout.Button("点播播放鉴权-PlayVod");
        GUILayout.Button("直接播放鉴权-PlayChannel");
        GUILayout.Button("断点续播上报接口");
        
        if (GUILayout.Button("订购产品"))
        {
            // As with the next two product buttons, no callback is supplied, so the result is not
            // observed here.
            APIHelper.Instance.SubProduct("12312323", 1, "100", null);
        }

        if (GUILayout.Button("退订产品"))
        {
            APIHelper.Instance.UnsubscribeProduct("600000412298", 1, null, null);
        }

        if (GUILayout.Button("产品列表查询-QueryProductsList"))
        {
            APIHelper.Instance.QueryProductsList(null);
        }

        GUILayout.Button("添加书签-不可用");
        GUILayout.Button("查询书签--不可用");
        GUILayout.Button("删除书签--不可用");

        GUILayout.EndVertical();
        GUILayout.EndHorizontal();
    }
}
