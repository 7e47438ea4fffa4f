/*
 * Enables or disables a button and tints its image with the matching inspector-set colour to show
 * the state.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MenuUI_NextBtn : MonoBehaviour
{
    public Color enableColor;
    public Color disableColor;

    public Button button;
    public Image btnImg;

    public void SetNextBtnEnable(bool isEnable)
    {
        button.enabled = isEnable;
        btnImg.color = isEnable ? enableColor : disableColor;
    }
}
