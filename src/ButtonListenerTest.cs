/*
 * Logs a fixed message when the Button on the same GameObject is clicked, and adds that handler
 * from three lifecycle callbacks.
 */
using UnityEngine;
using UnityEngine.Events;

using UnityEngine.UI;
using TMPro;

public class ButtonListenerTest : MonoBehaviour
{
    private void Awake()
    {
        // UnityEvent keeps every AddListener call, so Awake, OnEnable and Start together leave
        // three registrations and one click logs three times.
        transform.GetComponent<Button>().onClick.AddListener(OnButtonClickedTest);
    }
    private void OnEnable()
    {
        transform.GetComponent<Button>().onClick.AddListener(OnButtonClickedTest);

    }
    void Start()
    {
        transform.GetComponent<Button>().onClick.AddListener(OnButtonClickedTest);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnButtonClickedTest()
    {
        Debug.Log("2222222222222");
    }
}
