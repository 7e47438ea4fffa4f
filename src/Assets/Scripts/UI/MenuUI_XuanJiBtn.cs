/*
 * Enables or disables a button and recolours its TextMeshPro label with the matching inspector-set
 * colour.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MenuUI_XuanJiBtn : MonoBehaviour
{
    public Color enableColor;
    public Color disableColor;

    public Button xjBtn;
    public TextMeshProUGUI text;

    public void SetXuanJiBtnEnable(bool isEnable)
    {
        xjBtn.enabled = isEnable;
        text.color = isEnable ? enableColor : disableColor;
    }
}
