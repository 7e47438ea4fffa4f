using ZENNETO.StanderMobile.Utilites;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeUIMode : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnChandeModeBtnClicked()
    {
        if (VRViewManager.Instance)
        {
            VRViewManager.Instance.SetMode(!Singleton<Global>.Instance.isVR);
        }
    }

    public void OnExitBtnClicked()
    {
        SceneManager.LoadScene("MainScene");
    }
}
