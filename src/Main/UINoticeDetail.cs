/*
 * A detail panel whose close button hides it and reactivates the home page.
 */
using UnityEngine;
using UnityEngine.UI;

public class UINoticeDetail : MonoBehaviour
{
    public GameObject homeUI; //主页面
    void Start()
    {
        Transform closeButton = transform.Find("Btn_Close");
        // The close handler is wired only when a child named Btn_Close exists.
        if (closeButton)
        {
            closeButton.GetComponent<Button>().onClick.AddListener(OnExitClick);
        }
    }

    #region Click

    void OnExitClick()
    {
        gameObject.SetActive(false);
        homeUI.SetActive(true);
    }
    #endregion
}
