/*
 * Lets the user pick a headset type from the Toggles under togglelist. Each Toggle's GameObject
 * name must parse as a HEADSETTYPE member. Awake does its work only on EquipmentModel.GVR: it
 * restores the choice stored under the PlayerPrefs key "mHeadSetType", or selects the first toggle
 * when nothing is stored, attaches selection listeners, and saves at once. OnEnable re-syncs the
 * toggles with the stored choice whenever the panel is shown. SaveEquipment writes the choice to
 * PlayerPrefs and AndroidInterface and then calls ClosePanel, which writes the headset config from
 * the stored value and raises CloseEquipmentPanelEvent.
 */
using ZENNETO.StanderMobile.AndroidInterface;
using ZENNETO.StanderMobile.Utilites;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InitEquipmentManager : MonoBehaviour
{

    public Button closeBtn;
    public Button savebtn;

    //NoloN1, PicoC, DefaultHead
    HEADSETTYPE mHeadSetType;

    public GameObject togglelist;

    public TextMeshProUGUI currentName;

    public Action CloseEquipmentPanelEvent;
    CanvasGroup cg;
    /// <summary>
    /// The getter uses activeInHierarchy, so it reads false while a parent is inactive, even if
    /// this object itself is active.
    /// </summary>
    public bool SetEquipmentPanel
    {
        get
        {
            return gameObject.activeInHierarchy;
        }
        set
        {
            gameObject.SetActive(value);
        }
    }

    void Awake()
    {
        // On any other model Awake stops here, with no toggle listeners and no initial save. Start
        // still wires the close and save buttons.
        if (SDKGlobalManager.Instance.sdkDefaultModel == EquipmentModel.GVR)
        {
            Debug.LogError("hao---当前设备是GVR,可以进行设备选择");
        }
        else
        {
            Debug.LogError("hao---当前设备不是GVR,不能进行设备选择");
            return;
        }

        Transform[] toggles = new Transform[togglelist.transform.childCount];
        for (int i = 0; i < togglelist.transform.childCount; i++)
        {
            toggles[i] = togglelist.transform.GetChild(i);
            // Every toggle is cleared before its listener exists, so these changes trigger no
            // selection logic.
            toggles[i].GetComponent<Toggle>().isOn = false;
        }

        if (!PlayerPrefs.HasKey("mHeadSetType"))
        {
            Toggle toggle = toggles[0].GetComponent<Toggle>();
            toggle.isOn = true;

            currentName.text = toggle.gameObject.name;

            AddSpace();

            // Enum.Parse throws ArgumentException if the toggle name is not a HEADSETTYPE member.
            mHeadSetType = (HEADSETTYPE)Enum.Parse(typeof(HEADSETTYPE), toggle.gameObject.name);
        }
        else
        {
            for (int i = 0; i < toggles.Length; i++)
            {
                Toggle toggle = toggles[i].GetComponent<Toggle>();
                // If the stored name matches no toggle, none is selected and mHeadSetType keeps
                // its default enum value.
                if (toggle.gameObject.name == PlayerPrefs.GetString("mHeadSetType"))
                {
                    toggle.isOn = true;

                    currentName.text = toggle.gameObject.name;

                    AddSpace();

                    mHeadSetType = (HEADSETTYPE)Enum.Parse(typeof(HEADSETTYPE), toggle.gameObject.name);
                }
            }
        }


        for (int i = 0; i < toggles.Length; i++)
        {
            Toggle toggle = toggles[i].GetComponent<Toggle>();
            // The lambda captures this iteration's own toggle local, so each listener parses its
            // own name. Events for turning a toggle off are ignored.
            toggle.onValueChanged.AddListener(delegate (bool bo)
            {
                if (bo)
                {
                    mHeadSetType = (HEADSETTYPE)Enum.Parse(typeof(HEADSETTYPE), toggle.gameObject.name);
                    currentName.text = mHeadSetType.ToString();

                    AddSpace();
                }
            });
        }

        // Saving here persists the restored choice and triggers ClosePanel, with its config write
        // and event, during Awake.
        SaveEquipment();
    }

    void Start()
    {
        closeBtn.onClick.AddListener(ClosePanel);
        savebtn.onClick.AddListener(SaveEquipment);
        cg = GetComponent<CanvasGroup>();
        cg.alpha = 1;
    }


    void OnDestroy()
    {
        closeBtn.onClick.RemoveAllListeners();
        savebtn.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// OnEnable repeats the sync each time the panel is shown. Clearing the toggles fires the
    /// listeners with false, which they ignore. Turning the match on fires them with true, which
    /// reassigns the same value.
    /// </summary>
    void OnEnable()
    {
        Transform[] toggles = new Transform[togglelist.transform.childCount];
        for (int i = 0; i < togglelist.transform.childCount; i++)
        {
            toggles[i] = togglelist.transform.GetChild(i);
            toggles[i].GetComponent<Toggle>().isOn = false;
        }
        for (int i = 0; i < toggles.Length; i++)
        {
            Toggle toggle = toggles[i].GetComponent<Toggle>();
            if (toggle.gameObject.name == PlayerPrefs.GetString("mHeadSetType"))
            {
                toggle.isOn = true;

                currentName.text = toggle.gameObject.name;

                AddSpace();

                mHeadSetType = (HEADSETTYPE)Enum.Parse(typeof(HEADSETTYPE), toggle.gameObject.name);
            }
        }


    }


    void ClosePanel()
    {
        // Uses the saved value, and falls back to the current selection only if nothing was ever
        // saved. Toggle changes left unsaved are therefore discarded when the panel closes.
        AndroidInterface.Instance.GVRSDKWriteGoogleConfigFile((HEADSETTYPE)Enum.Parse(typeof(HEADSETTYPE), PlayerPrefs.GetString("mHeadSetType", mHeadSetType.ToString())));   //写入已保存的设备

        CloseEquipmentPanelEvent?.Invoke();
    }
    
    void SaveEquipment()
    {
        Debug.LogError("hao---保存设备，适配光学文件");
        // PlayerPrefs is written before ClosePanel runs, so ClosePanel reads the new choice.
        PlayerPrefs.SetString("mHeadSetType", mHeadSetType.ToString());
        AndroidInterface.Instance.SaveString(PlayerPrefsKeys.ZJEquipmentType.ToString(), mHeadSetType.ToString());

        ClosePanel();
    }


    /// <summary>
    /// Changes only the label text. For example, "PicoC" is shown as "Pico C", while mHeadSetType
    /// keeps the unspaced member.
    /// </summary>
    void AddSpace()
    {
        //给PicoC和NoloN1加个空字符，以树立
        if(currentName.text == "PicoC")
        {
            currentName.text = "Pico C";
        }
        else
        {
            if(currentName.text == "NoloN1")
            {
                currentName.text = "Nolo N1";
            }
        }

    }

}
