/*
 * Exposes Android services to Unity code through a single singleton. It holds AndroidJavaObject
 * handles to Java helper classes and forwards calls for network state, volume, brightness, date,
 * digests, battery, key-value storage, app listing, update download and install, and app
 * launching. Init must run first: most methods use a handle or the activity context that Init
 * creates, and calling them earlier throws a null reference. Init also reads SDKGlobalManager's
 * device model to decide whether, and to which Java class, picoActivity is bound. Battery level
 * arrives asynchronously: GetElectricQuantity registers ElectricityCallback, whose Java callback
 * writes a static string that ElectricQuantity reads back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZENNETO.StanderMobile.AndroidInterface;
using ZENNETO.StanderMobile.Network;
using ZENNETO.StanderMobile.Utilites;
using Newtonsoft.Json;
using UnityEngine;
using WelvaVan;

namespace ZENNETO.StanderMobile.AndroidInterface
{
    /// <summary>
    /// Singleton&lt;AndroidInterface&gt; supplies the shared instance. All handle fields start null
    /// and only Init sets them, except mContext, which GetContext can also fill.
    /// </summary>
    public class AndroidInterface : Singleton<AndroidInterface>
    {
        /// <summary>
        /// The current Unity player activity, passed as the context argument to most Java calls
        /// below.
        /// </summary>
        private AndroidJavaObject mContext;

        //网络工具类
        private AndroidJavaObject networkUtil;

        //亮度
        private AndroidJavaObject brightnessUtil;

        //音量
        private AndroidJavaObject volume;


        //时间日期
        private AndroidJavaObject dateUtil;

        //电池
        private ElectricityCallback mCallback;


        /// <summary>
        /// Broadcast helper used both to register the app receiver and to register the battery
        /// broadcast.
        /// </summary>
        private AndroidJavaObject pluginClass;

        //MD5
        private AndroidJavaObject md5class;

        //wifi状态
        private AndroidJavaObject connectUtil;

        //mac
        private AndroidJavaObject macUtils;

        //存储
        private AndroidJavaObject spUtils;

        //手机电量
        private static String mElectricQuantity;

        //获取型号资源
        private AndroidJavaObject devices;

        //充电状态
        private AndroidJavaObject batteryStatus;

        /// <summary>
        /// All update-module methods call instance methods on this object.
        /// </summary>
        private AndroidJavaObject updateApp;

        //Intent
        private AndroidJavaObject intentUtlis;

        /// <summary>
        /// A second, separate instance of the same Java class as updateApp, used to quit and to
        /// write the optics config file.
        /// </summary>
        private AndroidJavaObject miguActivity;
        /// <summary>
        /// Stays null unless Init sees one of the two matching device models, so
        /// CheckPicoRecordPermission relies on that model.
        /// </summary>
        private AndroidJavaObject picoActivity;

        #region 咪咕功能

        //初始化
        public void Init()
        {
            Debug.LogError("Birch----AndroidInterface---Init()");

            // Fetches the running activity from UnityPlayer; every Java helper call below that
            // takes a context receives this object.
            mContext = new AndroidJavaClass("com.unity3d.player.UnityPlayer")
                .GetStatic<AndroidJavaObject>("currentActivity");
            connectUtil = new AndroidJavaObject("com.letinvr.utils.net.NetWorkConnectedUtil");

            networkUtil = new AndroidJavaObject("com.letinvr.utils.net.NetworkUtil");
            brightnessUtil = new AndroidJavaObject("com.letinvr.utils.BrightnessUtlis");

            volume = new AndroidJavaObject("com.letinvr.utils.SystemVolume");
            dateUtil = new AndroidJavaObject("com.letinvr.utils.DateUtil");
            md5class = new AndroidJavaObject("com.letinvr.utils.MD5");

            // Created here, but only handed to Java when GetElectricQuantity runs.
            mCallback = new ElectricityCallback();
            pluginClass = new AndroidJavaObject("com.letinvr.utils.BroadcastUtlis");

            macUtils = new AndroidJavaObject("com.letinvr.utils.MacUtils");

            spUtils = new AndroidJavaObject("com.letinvr.utils.SPUtils");

            devices = new AndroidJavaObject("com.letinvr.utils.DeviceInformation");

            batteryStatus = new AndroidJavaObject("com.letinvr.utils.javainterface.BatteryStatusIntent");

            updateApp = new AndroidJavaObject("com.iwatch.sdk.IWatchVRActivity");

            intentUtlis = new AndroidJavaObject("com.letinvr.utils.IntentUtlis");


            miguActivity = new AndroidJavaObject("com.iwatch.sdk.IWatchVRActivity");

            Debug.LogError($"Birch----AndroidInterface---SDKGlobalManager.Instance.sdkDefaultModel的值:{SDKGlobalManager.Instance.sdkDefaultModel}");
            // Only EquipmentModel.Pico and EquipmentModel.PicoLauncher assign picoActivity, each
            // to a different Java class; any other model leaves it null.
            if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.Pico)
            {
                picoActivity = new AndroidJavaObject("com.iwatch.pico.IWatchVRActivityPico");
                Debug.LogError($"Birch----AndroidInterface---Init()---picoActivity的值:{picoActivity}");
            }
            else if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.PicoLauncher)
            {
                picoActivity = new AndroidJavaObject("com.iwatch.pico.PicaoLaunCherActivity");
                Debug.LogError($"Birch----AndroidInterface---Init()---picoActivity的值:{picoActivity}");
            }
        }

        /// <summary>
        /// Gets a JSON array of installed apps from a static Java method and deserializes it into
        /// AppBaseInfo records. It then makes one more Java call per app for its icon bytes and
        /// turns them into a Sprite. It creates its own IntentUtlis object rather than using Init's
        /// intentUtlis.
        /// </summary>
        public List<AppInfo> GetAllAppInfos()
        {
            List<AppInfo> appInfoList = new List<AppInfo>();
            AndroidJavaObject intentUtil = new AndroidJavaObject("com.letinvr.utils.IntentUtlis");
            Debug.LogError("Alder  GetAllAppInfos=====intentUtil:" + intentUtil);
            string appJsonStr = intentUtil.CallStatic<string>("GetAllApps");
            Debug.LogError("Alder  GetAllAppInfos=====appJsonStr:" + appJsonStr);
            List<WelvaVan.AppBaseInfo> appInfos = JsonConvert.DeserializeObject<List<AppBaseInfo>>(appJsonStr);
            Debug.LogError("Alder  GetAllAppInfos count==" + appInfos.Count);
            for (int i = 0; i < appInfos.Count; i++)
            {
                AppInfo newAppInfo = new AppInfo();
                newAppInfo.baseInfo = appInfos[i];
                // Each record's packName is the key the Java side uses to look up that app's icon.
                byte[] bytedata = intentUtil.CallStatic<byte[]>("getDrawableIconByPackageName", appInfos[i].packName);
                Debug.LogError("Alder  GetAllAppInfos i=" + i + " appName=" + appInfos[i].title +
                               " appPackageName=" + appInfos[i].packName + " iconBytes=" + bytedata);
                // lcon is the member that receives the icon sprite.
                newAppInfo.lcon = GetAppIcon(bytedata);
                Debug.LogError("Alder  GetAllAppInfos i=" + i + " appName=" + appInfos[i].title +
                               " appPackageName=" + appInfos[i].packName + " newAppInfo.lcon=" + newAppInfo.lcon);
                appInfoList.Add(newAppInfo);
            }

            return appInfoList;
        }

        /// <summary>
        /// Registers the Java app receiver with the activity; needs Init to have set both
        /// pluginClass and mContext.
        /// </summary>
        public void InitAppReceiver()
        {
            Debug.LogError("Alder  =====InitAppReceiver===== pluginClass:" + pluginClass + " mContext:" +
                           mContext);
            pluginClass.CallStatic("initAppReceive", mContext);
        }

        /// <summary>
        /// The 256x256 size is only a starting size: Texture2D.LoadImage resizes the texture to the
        /// decoded PNG or JPG dimensions. The sprite rect therefore reads texture.width and
        /// texture.height after loading, and the pivot sits at the center.
        /// </summary>
        private Sprite GetAppIcon(byte[] imageData)
        {
            int width = 256; // 设置图标的宽度
            int height = 256; // 设置图标的高度
            Texture2D texture = new Texture2D(width, height);
            texture.LoadImage(imageData);
            return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }

        public void CheckPicoRecordPermission()
        {
            Debug.LogError(
                $"Birch----AndroidInterface---CheckPicoRecordPermission()---picoActivity的值:{picoActivity}");
            Debug.Log("Alder====>CheckPicoRecordPermission: 权限检查");
            // Throws a null reference when Init did not assign picoActivity for the current device
            // model.
            picoActivity.CallStatic("permissionsRequest");
        }

        /// <summary>
        /// 退出到咪咕
        /// </summary>
        public void QuitSDK()
        {
            miguActivity.Call("AndroidFinish", mContext);
        }


        /// <summary>
        /// 获取Context对象
        /// </summary>
        public AndroidJavaObject GetContext()
        {
            // Fetches the activity on demand if Init has not run, which makes this the one
            // accessor usable before Init; other methods still read the field directly.
            if (mContext == null)
            {
                mContext = new AndroidJavaClass("com.unity3d.player.UnityPlayer")
                    .GetStatic<AndroidJavaObject>("currentActivity");
            }

            return mContext;
        }

        public void GVRSDKWriteGoogleConfigFile(HEADSETTYPE mHeadSetType)
        {
            Debug.LogError("Birch---当前光学配置参数已经选择");
            // Builds a relative path: FaceModel/current_device_params_ followed by the HEADSETTYPE
            // member's name from ToString. This is passed to Java together with a second fixed
            // string.
            string result = "FaceModel/current_device_params_" + mHeadSetType.ToString();
            miguActivity.Call("writeFiles", result,"Cardboard");
        }
        /// <summary>
        /// 获取Mac地址
        /// </summary>
        public string GetMacFromAndroid()
        {
            // Same Java call as GetMac, without the log line.
            return macUtils.CallStatic<string>("getMac", mContext);
        }

        /// <summary>
        /// 获取手机信息
        /// </summary>
        public string Getphonebrand()
        {
            string brand = "pc";
            // The initial value is replaced by whatever the Java call returns; an exception from
            // the call propagates to the caller.
            brand = devices.CallStatic<string>("getDeviceBrand");
            Debug.Log("手机品牌：" + brand);
            return brand;
        }

        /// <summary>
        /// 获取手机信息
        /// </summary>
        public string GetDeviceModel()
        {
            string model = "PC";
            model = devices.CallStatic<string>("getDeviceModel");
            Debug.Log("手机型号：" + model);
            return model;
        }

        /// <summary>
        /// 获取wifi状态
        /// </summary>
        public NetworkState GetNetworkState()
        {
            // Asks Java for a connection type and a Wi-Fi level code, then maps them. Type 0 gives
            // NoNetwork, type 2 gives MobileNetwork, and type 1 is refined by the level code.
            // Example: type 1 with level code 1 returns WifiSigalState3.
            int networkState = networkUtil.CallStatic<int>("getNetworkConnectionType", mContext);
            int wifiState = networkUtil.CallStatic<int>("checkWifiState", mContext);
            switch (networkState)
            {
                //无网络
                case 0:
                {
                    return NetworkState.NoNetwork;
                }
                //wifi网络
                case 1:
                {
                    // Level codes map as -101 to NoWifiSignal, 2 to WifiSigalState4, 1 to
                    // WifiSigalState3, -1 to WifiSigalState2 and -2 to WifiSigalState1.
                    switch (wifiState)
                    {
                        //无wifi信号
                        case -101:
                        {
                            return NetworkState.NoWifiSignal;
                        }
                        //wifi信号格：3格
                        case 2:
                        {
                            return NetworkState.WifiSigalState4;
                        }
                        //wifi信号格：2格
                        case 1:
                        {
                            return NetworkState.WifiSigalState3;
                        }
                        //wifi信号格：1格
                        case -1:
                        {
                            return NetworkState.WifiSigalState2;
                        }
                        //wifi信号格：0格
                        case -2:
                        {
                            return NetworkState.WifiSigalState1;
                        }
                    }

                    // A type-1 level code outside the listed values breaks out here and, like any
                    // type other than 0, 1 or 2, ends at the NoNetwork return below.
                    break;
                }
                //移动网络
                case 2:
                {
                    return NetworkState.MobileNetwork;
                }
            }

            return NetworkState.NoNetwork;
        }

        /// <summary>
        /// 是否是5G宽带
        /// </summary>
        public bool GetNetworkis5G()
        {
            bool isFiveG = false;
            // True only when the Java instance method returns exactly 20; any other value gives
            // false.
            if (connectUtil.Call<int>("isNetwork5G") == 20)
            {
                isFiveG = true;
            }
            else
            {
                isFiveG = false;
            }

            return isFiveG;
        }

        /// <summary>
        /// 获取设备音量
        /// </summary>
        public float GetVolume()
        {
            // Returned unchanged when there is no SDKGlobalManager instance or the device model is
            // not one of the four listed below.
            float vol = 0.5f;
            if (Singleton<SDKGlobalManager>.Instance == null)
            {
                return vol;
            }

            EquipmentModel deviceType = Singleton<SDKGlobalManager>.Instance.sdkDefaultModel;
            if (deviceType == EquipmentModel.Pico || deviceType == EquipmentModel.PicoLauncher ||
                deviceType == EquipmentModel.PicoMobile || deviceType == EquipmentModel.PicoMobileAR)
            {
                networkUtil.CallStatic<int>("getNetworkConnectionType", mContext);
                // The Java volume is divided by 100.0f, so a reading of 35 becomes 0.35f;
                // SetVolume applies the reverse scale.
                vol = volume.CallStatic<int>("GetCurrentVolume", mContext) / 100.0f;
            }

            return vol;
        }

        public void SetVolume(float vol)
        {
            if (Singleton<SDKGlobalManager>.Instance == null)
            {
                return;
            }

            EquipmentModel deviceType = Singleton<SDKGlobalManager>.Instance.sdkDefaultModel;
            if (deviceType == EquipmentModel.Pico || deviceType == EquipmentModel.PicoLauncher ||
                deviceType == EquipmentModel.PicoMobile || deviceType == EquipmentModel.PicoMobileAR)
            {
                // The cast truncates rather than rounds: vol 0.356 gives 35, and 0.999 gives 99.
                int value = (int)(vol * 100);
                Debug.Log("Alder  Android手机系统音量设置=" + value + "  value=" + vol);
                volume.CallStatic<int>("SetTheVolume", mContext, value);
            }
        }

        #region 时间日期

        public string GetDate()
        {
            // The pattern string is passed to Java, and the returned text follows that pattern.
            return dateUtil.CallStatic<string>("getCurrentDateString", "yyyy-MM-dd HH:mm:ss");
        }

        #endregion

        #region 亮度调节

        /// <summary>
        /// 关闭/开启亮度调节
        /// </summary>
        /// <param name="flg"></param>
        public void ShutOrStartUpScreenBrightnessAdjust(bool flg)
        {
            brightnessUtil.CallStatic<bool>("autoBrightness", mContext, flg);
        }


        /// <summary>
        /// 判断自动调节并获取设备亮度
        /// </summary>
        public int GetScreenBrightness()
        {
            brightnessUtil.CallStatic<bool>("isAutoBrightness", mContext);
            // Returns the brightness value exactly as the Java helper reports it.
            return brightnessUtil.CallStatic<int>("getScreenBrightness", mContext);
        }


        /// <summary>
        /// 调节亮度
        /// </summary>
        public void SetScreenBrightnessAdjust(float brightness)
        {
            // Window attributes are changed on the Android UI thread, so the change is queued with
            // runOnUiThread and takes effect after this method returns.
            mContext.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                AndroidJavaObject lp = null;
                AndroidJavaObject window = mContext.Call<AndroidJavaObject>("getWindow");
                lp = window.Call<AndroidJavaObject>("getAttributes");
                // screenBrightness is the WindowManager.LayoutParams float field; Android reads
                // values from 0 to 1, treats a negative value as following the system setting, and
                // applies it to this window only.
                lp.Set("screenBrightness", brightness);
                window.Call("setAttributes", lp);
            }));
        }
        #endregion

        #endregion

        /// <summary>
        /// 获取摘要
        /// </summary>
        public string GetDigest(string str)
        {
            return md5class.CallStatic<string>("getDigest", str);
        }

        #region  手机电量功能

        /// <summary>
        /// 手机电量信息获取
        /// </summary>
        public void GetElectricQuantity()
        {
            // Registers mCallback with the Java battery broadcast; ElectricQuantity stays null
            // until the first callback arrives.
            pluginClass.CallStatic("initBatInfoBroadcast", mContext, mCallback);
        }


        public string ElectricQuantity
        {
            // Reads the static field, so every instance sees the same latest value.
            get { return mElectricQuantity; }
        }

        /// <summary>
        /// 手机电池是否正充电
        /// </summary>
        public int GetBatteryStatus()
        {
            return batteryStatus.Call<int>("getBatteryStatus");
        }

        #endregion

        #region 功能

        public string GetNetworkSpeed()
        {
            return connectUtil.CallStatic<string>("getNetSpeed");
        }

        public string GetMac()
        {
            var mac = macUtils.CallStatic<string>("getMac", mContext);
            Debug.Log("Android Mac : " + mac);
            return mac;
        }

        #endregion

        /// <summary>
        /// 手机电量变化的获取
        /// </summary>
        public class ElectricityCallback : AndroidJavaProxy
        {
            /// <summary>
            /// Binds this proxy to the Java callback interface named in the base call. Java invokes
            /// electricity by name, so renaming the method stops the updates.
            /// </summary>
            public ElectricityCallback() : base("com.letinvr.utils.javainterface.ElectricityCallback")
            {
            }

            public void electricity(string l)
            {
                // Keeps only the text before the first '*': "80*1" stores "80", and a string with
                // no '*' is stored whole.
                mElectricQuantity = l.Split('*')[0];
            }
        }

        #region SharePareference功能

        /// <summary>
        /// 储存数据
        /// </summary>
        public void SaveString(string key, string data)
        {
            Debug.Log("SaveString:" + key + "," + data);
            // Stores the pair through the Java helper using the activity context; an existing key
            // is passed to put like any other.
            spUtils.CallStatic("put", mContext, key, data);
        }

        /// <summary>
        /// 尝试读取数据
        /// 如果找不到返回空字符串
        /// </summary>
        public string ReadString(string key)
        {
            Debug.Log("ReadString:" + key);
            // Passes "" as the default, which the Java helper returns when the key is absent.
            return spUtils.CallStatic<string>("get", mContext, key, "");
        }

        /// <summary>
        /// 删除
        /// </summary>
        public void DeleteData(string key)
        {
            Debug.Log("DelectData:" + key);
            spUtils.CallStatic("remove", mContext, key);
        }

        /// <summary>
        /// 全部删除
        /// </summary>
        public void DeleteAllData()
        {
            Debug.Log("DelectAllData");
            spUtils.CallStatic("clear", mContext);
        }

        /// <summary>
        /// 判断这个key是否存在
        /// </summary>
        public bool HasData(string key)
        {
            Debug.Log("HasData:" + key);
            // Checks for the key itself, so a key saved with an empty value still counts as
            // present.
            return spUtils.CallStatic<bool>("contains", mContext, key);
        }

        #endregion

        #region 更新模块

        /// <summary>
        /// Each update-module method logs, then forwards its arguments to an instance method on
        /// updateApp; only PromptBox also passes the activity context.
        /// </summary>
        public void CheckPermission(string appUrl)
        {
            Debug.LogError(("Cedar ——————> 带权限检查的下载接口:" + appUrl));
            updateApp.Call("checkPermission", appUrl);
        }

        public void PromptBox(int type)
        {
            Debug.LogError("Cedar ——————> 调起提示框 类型:" + type);
            updateApp.Call("PromptBox", mContext, type);
        }

        public bool HasInstallPermission()
        {
            Debug.LogError("Cedar ——————> 检查是否有安装权限");
            return updateApp.Call<bool>("hasInstallPermission");
        }


        public void InstallApp(string apkPath)
        {
            Debug.LogError("Cedar ——————> 安装APP 路径:" + apkPath);
            updateApp.Call("installApp", apkPath);
        }

        public void ApplyForInstallationPermissions()
        {
            Debug.LogError("Cedar ——————> Android自动调用安装方法调起安装");
            updateApp.Call("applyForInstallationPermissions");
        }

        public void PauseDownload(string appUrl)
        {
            Debug.LogError("Cedar ——————> 暂停下载 appUrl:" + appUrl);
            updateApp.Call("pauseDownload", appUrl);
        }

        /// <summary>
        /// 继续下载
        /// </summary>
        public void DownloadUpdate(string appUrl)
        {
            Debug.LogError("Cedar ——————> 继续下载 appUrl:" + appUrl);
            updateApp.Call("downloadUpdate", appUrl);
        }

        #endregion

        #region 跳转功能

        public void Goto_Huawei_AppMarket(string appPackageName)
        {
            //打开应用市场的apk的包名  
            string MarketName = "com.huawei.appmarket";
            // The market package name is fixed here; GotoAppMarket makes the actual Java call.
            GotoAppMarket(MarketName, appPackageName);
        }

        public void GotoAppMarket(string marketName, string AppPackageName)
        {
            // A static Java call that takes the activity context, the market package and the
            // target app package in that order.
            intentUtlis.CallStatic("GotoAppMarket", mContext, marketName, AppPackageName);
        }

        /// <summary>
        /// 启动眼镜首页应用
        /// </summary>
        /// <param name="GlassAppPackageName">应用ID</param>
        public bool StartAPK(string GlassAppPackageName)
        {
            // Any exception raised through the Java call is caught and turned into false. True
            // means only that the call returned without throwing.
            try
            {
                intentUtlis.Call("startAPK", mContext, GlassAppPackageName, "com.huawei.vrlab.HVRModeActivity", "",
                    "");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 启动内置首页应用
        /// </summary>
        /// <param name="GlassAppPackageName">应用ID</param>
        public bool StartAPKShell(string GlassAppPackageName)
        {
            try
            {
                // Same as StartAPK, but names a different activity class as the third argument;
                // the two trailing empty strings are passed through unchanged.
                intentUtlis.Call("startAPK", mContext, GlassAppPackageName, "com.cmcc.iWatchVR.ui.MainStartActivity", "",
                    "");

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion
    }
}
