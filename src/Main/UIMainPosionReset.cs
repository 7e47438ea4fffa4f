/*
 * On each enable, returns the object named MainUI to its set position, if that object exists.
 */
using UnityEngine;

public class UIMainPosionReset : MonoBehaviour
{
    private void OnEnable()
    {
        GameObject mainui = GameObject.Find("MainUI");
        if (mainui)
        {
            mainui.GetComponent<UIMainManager>().ReSetMainUIPosition();
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
