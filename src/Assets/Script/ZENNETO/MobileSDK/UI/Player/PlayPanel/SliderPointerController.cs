/*
 * Drives a marker that rides along a slider: while it is shown, Update grows a radial fill on
 * gazeCircle, and UpdatePosition moves the marker horizontally and prints a millisecond time as
 * hours, minutes and seconds.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SliderPointerController : MonoBehaviour
{
    public TextMeshProUGUI timeMeshPro;
    public Image gazeCircle;
    private bool canCircle = false;

    // Start is called before the first frame update
    void Start()
    {
        return;
    }


    // Update is called once per frame
    void Update()
    {
        if (canCircle)
        {
            // At 0.5 per second the fill takes about two seconds to go from 0 to 1; Image clamps
            // fillAmount, so it stays full after that.
            gazeCircle.fillAmount += Time.deltaTime * 0.5f;
        }
    }

    public void ShowSliderPoint(bool isShow)
    {
        // Resetting the fill first makes each show start from an empty circle.
        gazeCircle.fillAmount = 0f;
        canCircle = isShow;
        gameObject.SetActive(isShow);
    }

    public void UpdatePosition(float timeValue, float currentPos)
    {
        // Example: 3,725,000 ms prints 01:02:05; TimeSpan.Hours excludes whole days, so the hours
        // wrap at 24.
        TimeSpan timespan = TimeSpan.FromMilliseconds(timeValue);
        if (timeMeshPro != null)
        {
            timeMeshPro.text = string.Format("{0:D2}:{1:D2}:{2:D2}", timespan.Hours, timespan.Minutes, timespan.Seconds);
        }

        transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(currentPos, 15f, 0f);
    }
}
