/*
 * Hooks the Btn_Close found under the first child to return to the main menu through the root's
 * UIMainManager. A missing button or manager is skipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Transform closeButton = transform.GetChild(0).Find("Btn_Close");
        if (closeButton)
        {
            closeButton.GetComponent<Button>().onClick.AddListener(OnExitClick);
        }
    }

    void OnExitClick()
    {
        UIMainManager mainManager = gameObject.transform.root.GetComponent<UIMainManager>();
        if (mainManager)
        {
            mainManager.ShowMainMenuCanvas();
        }
    }
}
