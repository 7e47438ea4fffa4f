/*
 * Swaps between two button looks: assigning BtnStateType shows InputState for Common or EmojiState
 * for Emoji and hides the other, and Start sets Common.
 */
using UnityEngine;

public class EmojiAndInputBtnStateCtrl : MonoBehaviour
{
    public GameObject EmojiState;
    public GameObject InputState;

    private BtnStateType btnStateType;
    public BtnStateType BtnStateType
    {
        get
        {
            return btnStateType;
        }

        set
        {
            // The setter reapplies visibility even when the value is unchanged.
            btnStateType = value;
            InitBtnState(value);
        }
    }

    private void Start()
    {
        BtnStateType = BtnStateType.Common;
    }
    private void InitBtnState(BtnStateType btnStateType)
    {
        switch (btnStateType)
        {
            case BtnStateType.Common:
                InputState.SetActive(true);
                EmojiState.SetActive(false);
                break;
            case BtnStateType.Emoji:
                InputState.SetActive(false);
                EmojiState.SetActive(true);
                break;
            // Any other value is stored but leaves both objects as they were.
            default:
                break;
        }
    }
    void Update()
    {
    }
}
