using ZENNETO.StanderMobile.Utilites ;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TestGlob : Singleton<TestGlob>
{
    public string webTitle;
    public string loadUrl;
    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(this);
        SceneManager.LoadScene("TestWebViewLoadMenu");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
