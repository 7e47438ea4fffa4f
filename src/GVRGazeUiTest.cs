/*
 * Holds inspector references to a button, a slider and a toggle, and exposes handlers that only
 * log their events.
 */
using UnityEngine;

using UnityEngine.UI;
using TMPro;

public class GVRGazeUiTest : MonoBehaviour
{
    public Button mBtn1;
    public Slider mSlider;
    public Toggle mToggle;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnBtnClicked()
    {
        Debug.Log("Dev--->OnBtnClicked!!!");
    }

    public void OnSliderValueChanged()
    {
        Debug.Log("Dev--->OnSliderValueChanged " + mSlider.value);
    }
    /// <summary>
    /// The isOn argument is not read; the logged state comes from the mToggle field.
    /// </summary>
    public void OnToggleValueChanged(bool isOn)
    {
        Debug.Log("Dev--->OnToggleValueChanged  " + mToggle.isOn);
    }
}
