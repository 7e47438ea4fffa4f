/*
 * One channel button in the navigation bar: it shows the channel name and switches its Animator
 * between Normal and Highlighted with a matching reflection fade. A click becomes a template
 * switch plus a selection event. Its channel index comes from the object name set by
 * ChannelNaviListBar, and clicks are throttled through shared Global state.
 */
using ZENNETO.StanderMobile.Utilites;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using WelvaVan;

public class ChannelNaviListItem : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler
{
    public Color NormalColor = new Color(0.25f, 0.25f, 0.25f, 1f);

    public Color SelectedColor = new Color(1f, 1f, 1f, 1f);

    private Color targetColor = new Color(0.25f, 0.25f, 0.25f, 1f);

    public TextMeshProUGUI titleTxt;

    public event Action<VRChannelListItemRespVo> OnSelectHandler;
    [SerializeField]
    private VRChannelListItemRespVo data;
    public VRChannelListItemRespVo Data { get { return data; } }


    public ReflectionController buttonTextCtrl;
    public Animator buttonAntiman;

    public event Action<VRChannelListItemRespVo> OnListChannelSelectHandler;
    private bool selectEffect = false;
    /// <summary>
    /// Sets text colour, animation and reflection from value; the stored flag keeps OnPointerExit
    /// from un-highlighting a selected item.
    /// </summary>
    public bool SelectEffect
    {
        get
        {
            return this.selectEffect;
        }
        set
        {
            titleTxt.color = value ? this.SelectedColor : this.NormalColor;
            if (!value)
                Normal();
            else
            {
                Highlighted();
                Debug.LogError(value.ToString() + "   颜色高亮  " + this.gameObject.name);
            }
            this.selectEffect = value;
        }
    }
    /// <summary>
    /// Any assignment, true or false, raises OnSelectHandler with this item's data.
    /// </summary>
    public bool Selected
    {
        set
        {
            if (OnSelectHandler != null)
                OnSelectHandler(this.data);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        GetComponentInChildren<Button>().onClick.AddListener(OnClickHandler);
    }
    private void OnClickHandler()
    {
        float elapsedTime = Time.time - Global.Instance.prvOnClickTime;
        Debug.LogError("LM ——————> 点击频道 间隔:" + elapsedTime);
        // Text after the first underscore, e.g. ChannelNaviItem_7 gives 7, used as the channel and
        // template index.
        int index = int.Parse(this.gameObject.transform.gameObject.name.Split('_')[1]);
        
        var isLoaded = ChannelMasterManager.Instance.Templete(index);
        // Refused with a message box when the template is unloaded, adjacent to the previous
        // channel and clicked within five seconds.
        if (!isLoaded && Math.Abs(index - Global.Instance.prvChanel) < 2 && elapsedTime <= 5)
        {
            MessageBox.Instance.ShowNoBtnBox("频道加载中，请稍后！", Color.white, 3);
            return;
        }
        
        // A repeat within intervalTime is refused unless a page turn set isOnPage; prvOnClickTime
        // is stamped by the bar's handler, not here.
        if (elapsedTime < Global.Instance.intervalTime && !Global.Instance.isOnPage)
        {
            Debug.LogError("LM ——————> 单个栏目点击 频道: " + this.gameObject.name);
            MessageBox.Instance.ShowNoBtnBox("数据获取中，请稍后！", Color.white, 3);
            return;
        }
        
            Global.Instance.prvChanel = index;
            ChannelMasterManager.Instance.SwitchAndChangeTemplate(index, "", "");

        if (OnListChannelSelectHandler != null)
        {
            OnListChannelSelectHandler(this.data);
        }
        // Cleared only after the event, so the bar's handler still sees the flag for this click.
        Global.Instance.isOnPage = false;
        Debug.LogError("LM ——————> 点击 频道: " + this.gameObject.name + "  Index: " + index);

        ChannelMasterManager.Instance.RefreshPic();

    }

    public void Empty()
    {
        this.data = null;
        titleTxt.text = "";
        this.gameObject.SetActive(false);
    }

    internal void SetData(VRChannelListItemRespVo data)
    {
        this.data = data;
        titleTxt.text = data.name;
        this.buttonTextCtrl.InitializedReflectionTexMesh();

        if (transform.name == "ChannelNaviItem_0")
        {
            // Invoke finds Highlighted by name after half a second, so renaming that method would
            // stop this call.
            Invoke("Highlighted", 0.5f);
        }
        else
            Normal();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!Global.Instance.isVR)
            return;

            // Hover highlights only in VR mode and leaves SelectEffect unchanged.
            this.targetColor = this.SelectedColor;
            this.titleTxt.color = this.SelectedColor;
            this.Highlighted();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (!Global.Instance.isVR)
            return;
        if (!this.SelectEffect)
            this.Normal();
    }

    public void Normal()
    {
        
        buttonAntiman.Play("Normal");
        this.buttonTextCtrl.AlphaChangeFalse();
    }

    public void Highlighted()
    {
        buttonAntiman.Play("Highlighted");
        this.buttonTextCtrl.AlphaChangeTrue();
    }
}
