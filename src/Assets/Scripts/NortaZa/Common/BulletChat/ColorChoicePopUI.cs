/*
 * Builds the color picker and checks picks against the user's permission. In Start, one button is
 * created per ColorData, placed in the VIP container for IDs 3 and below and in the common
 * container otherwise. This reads BulletChatSystem.Instance, whose assets are loaded in its Awake.
 * Whatever invokes SwitchColorCallBack drives OnSwitchColorCallBack, which asks
 * GetSelectingColorInfo for the allowed color. It shows any prompt and passes the granted color,
 * possibly the default rather than the one picked, to OnSetTextColorCallBack.
 */
using TMPro;
using UnityEngine;


public delegate void SwitchColorCallBack(ColorData colorData);
public delegate void OnSetTextColorCallBack(ColorData colorData);

public class ColorChoicePopUI : MonoBehaviour
{

    public GameObject ColorBtnPrefab;
    public GameObject PromptObj;
    /// <summary>
    /// 切换颜色回调
    /// </summary>
    public SwitchColorCallBack SwitchColorCallBack;
    /// <summary>
    ///  设置文本颜色回调
    /// </summary>
    public OnSetTextColorCallBack OnSetTextColorCallBack;


    public Transform vipColorsTran;
    public Transform comColorsTran;
    void Awake()
    {
        HidePromptObj();
    }
    void Start()
    {
        InitColors();
        // The handler is subscribed here and removed in OnDestroy, so only the last pick made
        // while the popup exists is handled.
        SwitchColorCallBack += OnSwitchColorCallBack;
    }

    private void InitColors()
    {
        for (int i = 0; i < BulletChatSystem.Instance.ColorAsset.colorDatas.Count; i++)
        {
            GameObject go = Instantiate(ColorBtnPrefab);
            go.SetActive(true);              
            if (int.Parse(BulletChatSystem.Instance.ColorAsset.colorDatas[i].ID) <= 3)
            {
                go.transform.SetParent(vipColorsTran);
            }
            else
            {
                go.transform.SetParent(comColorsTran);
            }
            // The transform is reset after parenting so each button sits at its container's origin
            // with unit scale, whatever the prefab's values were.
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;

            ColorItem item = go.GetComponent<ColorItem>();
            if (item != null)
            {
                item.Init(BulletChatSystem.Instance.ColorAsset.colorDatas[i]);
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
        BulletChatSystem.ColorSelectInfo colorSelectInfo = BulletChatSystem.Instance.GetSelectingColorInfo(colorData);
        ShowPrompt(colorSelectInfo.promptCon);
        if(OnSetTextColorCallBack!=null)
        {
            OnSetTextColorCallBack(colorSelectInfo.colorData);
        }
    }

    /// <summary>
    /// An empty prompt leaves the prompt object unchanged. CancelInvoke restarts the timer, so each
    /// new prompt stays visible for a full 3 seconds, even when shown again before the previous one
    /// has hidden.
    /// </summary>
    private void ShowPrompt(string promptStr)
    {
        if (!string.IsNullOrEmpty(promptStr))
        {
            PromptObj.gameObject.SetActive(true);
            PromptObj.GetComponentInChildren<TextMeshProUGUI>().text = promptStr;
            CancelInvoke("HidePromptObj");
            Invoke("HidePromptObj", 3);
        }
    }
    private void HidePromptObj()
    {
        PromptObj.gameObject.SetActive(false);
    }

}
