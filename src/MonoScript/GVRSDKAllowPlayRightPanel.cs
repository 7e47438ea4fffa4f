using UnityEngine;
using UnityEngine.UI;

public class GVRSDKAllowPlayRightPanel : MonoBehaviour
{
    public static GVRSDKAllowPlayRightPanel Instance;
    public Button closeBtn;

    private void Awake()
    {
        Instance = this;
        closeBtn.onClick.AddListener(OnCloseBtnClick);
    }

    private void OnDestroy()
    {
        closeBtn.onClick.RemoveListener(OnCloseBtnClick);
    }

    private void OnCloseBtnClick()
    {
        Show(false);
    }
    public void Show(bool isShow)
    {
        this.gameObject.SetActive(isShow);
    }

    // Start is called before the first frame update
    void Start()
    {
        Show(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
