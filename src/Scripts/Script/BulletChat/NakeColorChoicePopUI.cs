/*
 * Builds one colour button for each entry in BulletChatSystem's colour asset and passes a chosen
 * colour on to the input bar. A choice arrives through SwitchColorCallBack.
 * BulletChatSystem.GetSelectingColorInfo then decides the colour to apply and the prompt to show,
 * and the result goes out through OnSetTextColorCallBack. A shown prompt hides itself after three
 * seconds.
 */
using TMPro;
using UnityEngine;


public class NakeColorChoicePopUI : MonoBehaviour
{
    public GameObject ColorBtnPrefab;
    public GameObject PromptObj;
    public SwitchColorCallBack SwitchColorCallBack;
    public OnSetTextColorCallBack OnSetTextColorCallBack;

    /// <summary>
    /// 红黄黄彩色弹幕
    /// </summary>
    public Transform vipColorsTran;
    /// <summary>
    /// 普通弹幕
    /// </summary>
    public Transform comColorsTran;

    private void Awake()
    {
        HidePromptObj();
    }
    private void Start()
    {
        InitColors();
        SwitchColorCallBack += OnSwitchColorCallBack;
    }
    void InitColors()
    {

        for (int i = 0; i < BulletChatSystem.Instance.ColorAsset.colorDatas.Count; i++)
        {
            GameObject colorBtn = Instantiate(ColorBtnPrefab);
            colorBtn.SetActive(true);
            // IDs up to 3 go to the VIP colour row and all others to the common row; an ID that is
            // not an integer makes int.Parse throw.
            if (int.Parse(BulletChatSystem.Instance.ColorAsset.colorDatas[i].ID) <= 3)
            {
                colorBtn.transform.SetParent(vipColorsTran);
            }
            else
            {
                colorBtn.transform.SetParent(comColorsTran);
            }

            // Rotation and scale are set after reparenting, giving every button 2.5 times its
            // local scale under its row.
            colorBtn.transform.localRotation = Quaternion.identity;
            colorBtn.transform.localScale = Vector3.one*2.5f;
            NakeColorItem itemCom= colorBtn.GetComponent<NakeColorItem>();
            if (itemCom != null) {
                itemCom.Init(BulletChatSystem.Instance.ColorAsset.colorDatas[i]);
            }
        
        }

    }


    private void OnDestroy()
    {
        SwitchColorCallBack -= OnSwitchColorCallBack;
    }

    private void OnSwitchColorCallBack(ColorData colorData)
    {
        Debug.Log("=====颜色切换===="+colorData.ID);
        // The colour passed on is the one GetSelectingColorInfo returns, not the clicked colour
        // directly.
        BulletChatSystem.ColorSelectInfo  colorSelectInfo= BulletChatSystem.Instance.GetSelectingColorInfo(colorData);
        ShowPrompt(colorSelectInfo.promptCon);
        if (OnSetTextColorCallBack != null)
        {
            OnSetTextColorCallBack(colorSelectInfo.colorData);
        }
    }

    private void ShowPrompt(string promptStr)
    {
     // An empty prompt leaves any prompt already shown untouched.
     if (!string.IsNullOrEmpty(promptStr))
        {
            PromptObj.gameObject.SetActive(true);
            PromptObj.GetComponentInChildren<TextMeshProUGUI>().text = promptStr;
               // Cancelling the pending hide restarts the three-second timer, so a new prompt
               // stays up for the full time.
               CancelInvoke("HidePromptObj");
               Invoke("HidePromptObj", 3);
        }
    }
    private void HidePromptObj()
    {
        PromptObj.gameObject.SetActive(false);
    }
}
