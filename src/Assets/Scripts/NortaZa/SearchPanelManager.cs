/*
 * Hooks the Btn_Close button under the panel's first child so that it returns to the main menu
 * canvas through the UIMainManager on the root object.
 */
using ZENNETO.StanderMobile.Utilites;
using UnityEngine;
using UnityEngine.UI;

public class SearchPanelManager : MonoBehaviour {

    void Start() {
        Transform closeBtn = transform.GetChild(0).Find("Btn_Close");
        if (closeBtn) {
            closeBtn.GetComponent<Button>().onClick.AddListener(OnExitClick);
        }
    }

    /// <summary>
    /// Does nothing if the hierarchy root has no UIMainManager.
    /// </summary>
    void OnExitClick(){
        UIMainManager mainManager = gameObject.transform.root.GetComponent<UIMainManager>();
        if (mainManager) {
            mainManager.ShowMainMenuCanvas();
        }
    }
}
