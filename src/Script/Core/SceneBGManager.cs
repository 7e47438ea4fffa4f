/*
 * Keeps one background prefab instance alive across scene loads and swaps or reshows it whenever
 * the active scene changes. Each change picks a prefab name from the new scene's name and the
 * device model in SDKGlobalManager. SetBGObj then reactivates the current instance if its name
 * matches, or destroys it and builds a new one through LoadBG. Scenes outside the listed ones hide
 * the current background. SetBGObj compares against the object name that LoadBG assigns, so the
 * two must stay in agreement.
 */
using ZENNETO.StanderMobile.Utilites;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 背景--随着场景变化
/// </summary>
public class SceneBGManager : Singleton<SceneBGManager>
{
    private string targetSceneBGName = "";
    private GameObject curSceneBGObj;

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        SceneManager.activeSceneChanged += OnActiveSceneChanged;
    }

    void OnDestroy()
    {
        SceneManager.activeSceneChanged -= OnActiveSceneChanged;
    }
    /// <summary>
    /// 场景改变
    /// </summary>
    /// <param name="scene0"></param>
    /// <param name="scene1"></param>
    private void OnActiveSceneChanged(Scene scene0, Scene scene1)
    {
        // InitScene only tells GVRSDK apart from every other model, so a Pico device gets
        // "Default" here but "Pico" once MainScene loads.
        if (scene1.name.Equals("InitScene"))
        {
            if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
                targetSceneBGName = "GVRSDK";
            else targetSceneBGName = "Default";

            SetBGObj(targetSceneBGName);
        }
        else if (scene1.name.Equals("UpdateScene") || scene1.name.Equals("MainScene") || scene1.name.Equals("ShowWebView"))
        {
            // If the model matches none of these branches, targetSceneBGName keeps the value from
            // the previous change, so the last chosen background is shown again.
            if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.GVR)
                targetSceneBGName = "GVR";
            else if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.GVRSDK)
                targetSceneBGName = "GVRSDK";
            else if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.Pico || Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.PicoLauncher)
                targetSceneBGName = "Pico";
            else if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.HVR)
                targetSceneBGName = "HVR";
            else if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel == EquipmentModel.Skyworth)
                targetSceneBGName = "Skyworth";

            SetBGObj(targetSceneBGName);
        }
        else
        {
            curSceneBGObj.SetActive(false);
        }
    }
    private void SetBGObj(string targetSceneBGName)
    {
        if (curSceneBGObj == null)
            curSceneBGObj = LoadBG(targetSceneBGName);
        else
        {
            // LoadBG sets the object name to the prefab name, so returning with the same model
            // only reactivates the existing instance instead of loading it again.
            if (curSceneBGObj.name.Equals(targetSceneBGName))
                curSceneBGObj.SetActive(true);
            else
            {
                Destroy(curSceneBGObj);
                curSceneBGObj = LoadBG(targetSceneBGName);
            }
        }
    }
    private GameObject LoadBG(string targetSceneBGName)
    {
        // The path is Resources/Prefabs/BG/ plus the name, so "Pico" loads
        // Resources/Prefabs/BG/Pico.
        GameObject go = Resources.Load<GameObject>("Prefabs/BG/" + targetSceneBGName);
        if (go == null)
        {
            Debug.LogError("加载Resources/Prefabs/BG/" + targetSceneBGName + " 背景图预设失败！");
        }

        GameObject tempBGInstance = Instantiate<GameObject>(go);

        // Parenting to this DontDestroyOnLoad object keeps the background alive across scene loads
        // together with the manager.
        tempBGInstance.transform.SetParent(this.transform);
        tempBGInstance.transform.localPosition = Vector3.zero;
        tempBGInstance.transform.eulerAngles = new Vector3(0, -80.27f, 0);
        tempBGInstance.transform.localScale = Vector3.one * 200;
        // Renaming drops the "(Clone)" suffix that Instantiate adds, which is what lets the name
        // comparison in SetBGObj match.
        tempBGInstance.gameObject.name = targetSceneBGName;
        return tempBGInstance;
    }
}
