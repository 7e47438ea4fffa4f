/*
 * Sets up the first scene's UI. It hides the update and login panels, starts loading MainScene in
 * the background through LoadSceneManager, and shows the main UI after adding DontDestroy to it.
 */
using UnityEngine;
using ZENNETO.StanderMobile.Utilites;

public class UIUpdateSceneUIManager : MonoBehaviour
{
    public GameObject mainUI;                                       //主场景
    public GameObject updateUI;                                     //升级提示UI
    public GameObject loginUI;                                      //登录页面

    // Use this for initialization
    void Start()
    {
        updateUI.gameObject.SetActive(false);
        loginUI.gameObject.SetActive(false);
        //场景预加载
        Singleton<LoadSceneManager>.Instance.AsyLoadScene("MainScene", 0f);
        ShowMainUI();
    }

    void ShowMainUI()
    {
        //添加对象属性之间不移除
        mainUI.AddComponent<DontDestroy>();
        mainUI.gameObject.SetActive(true);
    }

    void ShowUpdateUI()
    {
        updateUI.gameObject.SetActive(true);
    }

    void ShowLoginUI()
    {
        loginUI.gameObject.SetActive(true);
    }

    void PanoramaScene()
    {
        // Both scene handlers only destroy mainUI, the object that ShowMainUI gave DontDestroy.
        Destroy(mainUI);
    }

    void LiveVideoScene()
    {
        Destroy(mainUI);
    }
}
