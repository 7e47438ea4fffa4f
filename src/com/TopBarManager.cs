/*
 * Hides the top bar and the app store button unless the SDK model name contains "Pico"; otherwise
 * it refreshes the clock text every frame.
 */
using System;
using ZENNETO.StanderMobile.Utilites;
using TMPro;
using UnityEngine;

public class TopBarManager : MonoBehaviour
{
    public GameObject btnAppStore;
    public TextMeshProUGUI txtTime;


    // Use this for initialization
    void Start()
    {
        if (!SDKGlobalManager.Instance.sdkDefaultModel.ToString().Contains("Pico"))
        {
            gameObject.SetActive(false);
            if (btnAppStore)
            {
                btnAppStore.SetActive(false);
            }
        }
    }

    void Update()
    {
        // "hh" gives a 12-hour clock with no AM/PM marker, so 14:05 shows as 02:05.
        txtTime.text = DateTime.Now.ToString("hh:mm");
    }
}
