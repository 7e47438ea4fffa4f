/*
 * Shows the record button object while this panel is active and hides it when deactivated.
 */
using UnityEngine;

public class NakeSoundPanel : MonoBehaviour
{
    public NakeRecordInputManager NakeRecordInputManager;

    private void OnEnable()
    {
        NakeRecordInputManager.ShowRecordBtnObj(true);
    }

    private void OnDisable()
    {
        NakeRecordInputManager.ShowRecordBtnObj(false);
    }
}
