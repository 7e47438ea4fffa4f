/*
 * Wires the attached Button so that a click finds the scene's UIMainManager and, when one exists,
 * shows its all-apps UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopBarAppManagerBtn : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(OpenAppManagerHandler);
    }

    private void OpenAppManagerHandler()
    {
        var uimain = FindObjectOfType<UIMainManager>();
        if (uimain)
        {
            uimain.ShowAllAppsUI();
        }
    }
}
