/*
 * Shows a message and hides its own GameObject three seconds later; each new message cancels the
 * pending hide and restarts the countdown.
 */
using ZENNETO.StanderMobile.Utilites;
using TMPro;
using UnityEngine;

public class InitTipPanelManager : MonoBehaviour
{
    public TextMeshProUGUI Msg;

    public void ShowMsg(string msg)
    {
        Msg.text = msg;
        CancelInvoke("CloseTipPanel");
        Invoke("CloseTipPanel", 3);
    }

    public void CloseTipPanel()
    {
        gameObject.SetActive(false);
    }
}
