/*
 * Shows one shared alert popup, created from the Resources prefab Prefabs/UIAlert on first use and
 * reused after that. Each Show parents it under the canvas found by FindCanvas. When no canvas is
 * found, Show builds a "UIRoot" canvas, so later calls find that one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZENNETO.StanderMobile.Utilites;
public class CanvasInfo {
    public Canvas canvas;
    public bool Available;
}
public class UIAlertBox {
    static List<CanvasInfo> _listCanvas = new List<CanvasInfo>();
    /// <summary>
    /// Cached across calls, so all alerts reuse the same popup instance.
    /// </summary>
    static UIAlert mAlert = null;
    public static void Show(string msg, string title = "提示") {

        Debug.Log("提示");

        if (mAlert == null) {
            var prefab = Resources.Load<UIAlert>("Prefabs/UIAlert");
            mAlert = GameObject.Instantiate(prefab);
            Debug.Log("克隆弹窗" + prefab);
        }
        Canvas repeatCanvas = FindCanvas();


        if (repeatCanvas == null) {
            // Named UIRoot so that FindCanvas returns it on later calls.
            GameObject UIRootObj = new GameObject("UIRoot");
            repeatCanvas = UIRootObj.AddComponent<Canvas>();
            repeatCanvas.sortingOrder = 10000;
            UIRootObj.AddComponent<GraphicRaycaster>();
            UIRootObj.AddComponent<UIBaseCanvasHelper>();
            repeatCanvas.GetComponent<RectTransform>().sizeDelta = new Vector2(1920, 1200);
            UIRootObj.transform.position = new Vector3(0, 0, 4.3f);
            // A 1920x1200 rect scaled by 0.02 spans 38.4 by 24 units, placed 4.3 units along z.
            UIRootObj.transform.localScale = Vector3.one * 0.02f;
        }
        repeatCanvas.worldCamera = SDKGlobalManager.Instance.mainCamera;
       
        // Local position and scale are reset after reparenting, so the alert sits at the canvas
        // centre at unit scale.
        mAlert.transform.SetParent(repeatCanvas.transform);
        mAlert.transform.localPosition = new Vector3(0, 0, 0);
        mAlert.transform.localScale = new Vector3(1, 1, 1);
        mAlert.Show(msg, title);
    }
    public static Canvas FindCanvas() {
        // Prefers MainUI; returns null when neither object exists or the found object has no
        // Canvas.
        GameObject mainUI = GameObject.Find("MainUI") ?? GameObject.Find("UIRoot");   //没有主界面时用先前建的UIRoot
        return mainUI != null ? mainUI.GetComponent<Canvas>() : null;
    }
}
