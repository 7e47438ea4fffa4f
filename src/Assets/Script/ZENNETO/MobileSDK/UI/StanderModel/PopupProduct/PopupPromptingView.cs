/*
 * A popup showing a VOD name, hidden by either button and hidden again whenever the active scene
 * changes.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PopupPromptingView : MonoBehaviour
{
    public TextMeshProUGUI txtVodName;
    public Button btnOK;
    public Button btnClose;
    // Start is called before the first frame update
    void Start()
    {
        btnOK.onClick.AddListener(OnCloseClickHandler);
        btnClose.onClick.AddListener(OnCloseClickHandler);
        // Subscribed only once Start runs, after the first activation; OnDestroy removes the
        // handler so a destroyed view is not called.
        SceneManager.activeSceneChanged += OnActiveSceneChanged;
    }

    void OnEnable()
    {

    }

    void OnCloseClickHandler()
    {
        this.transform.gameObject.SetActive(false);
    }

    public void InitData(string vodName)
    {
        this.transform.gameObject.SetActive(true);
        txtVodName.text = vodName;
    }

    private void OnActiveSceneChanged(Scene current, Scene next)
    {
        this.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        SceneManager.activeSceneChanged -= OnActiveSceneChanged;
    }
}
