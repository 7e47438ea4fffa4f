/*
 * Hooks the Btn_Close button under the first child so that a click returns to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class APPCenterManager : MonoBehaviour {

	void Start () {
        Transform exitBtn = transform.GetChild(0).Find("Btn_Close");
        if(exitBtn)
        {
            exitBtn.GetComponent<Button>().onClick.AddListener(OnExitClick);
        }
	}

    void OnExitClick()
    {
        // Only the root transform is searched, so a UIMainManager on any other object is not
        // found.
        UIMainManager uimain = gameObject.transform.root.GetComponent<UIMainManager>();
        if(uimain)
        {
            uimain.ShowMainMenuCanvas();
        }
    }
}
