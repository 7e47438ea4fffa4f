/*
 * Shows a timed text tip that follows the camera at its own height, 4.5 units ahead. Show sets the
 * text, asks a PlayUICanvasManager to show, and schedules Hide to clear it.
 */
using TMPro;
using UnityEngine;

public class NextTipPanel : MonoBehaviour
{
    public static NextTipPanel Instance;

    public TextMeshProUGUI comText;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        comText.text = "";
    }

    void Update()
    {
        float curPY = transform.position.y;

        Vector3 camFor = Camera.main.transform.forward; camFor.y = 0;
        camFor.Normalize();
        transform.position = Camera.main.transform.position + camFor * 4.5f;
        transform.position = new Vector3(transform.position.x, curPY, transform.position.z);

        // With a factor of 1, Lerp returns the flattened camera forward outright, so the turn is
        // instant.
        transform.forward = Vector3.Lerp(transform.forward, Vector3.ProjectOnPlane(Camera.main.transform.forward, Vector3.up), 1);
        
    }

    private void OnDestroy()
    {
    }

    public void Show(string textCon, int time)
    {
        Debug.Log("DevB 提示弹出："+ textCon);
        comText.text = textCon;

        PlayUICanvasManager tempManager = FindObjectOfType<PlayUICanvasManager>();
        if (tempManager != null)
        {
            tempManager.Show();
        }

        // Cancelling first restarts the timer, so a newer tip is not cleared early by an older
        // Hide.
        CancelInvoke("Hide");
        Invoke("Hide", time);
    }

    public void Hide()
    {
        comText.text = "";
    }
}
