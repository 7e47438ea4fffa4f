/*
 * A clickable sub-menu entry that shows one category name and shows its selection and hover state
 * through an underline object and a background sprite. SetData fills the entry, a click selects
 * it, and setting Selected raises OnSelectHandler with the held data so a listener can react.
 * SelectEffect changes only the visuals and raises no event. The background Image is found on a
 * child named "Image", either in Start or lazily in SelectEffect when that runs first.
 */
using System;
using ZENNETO.StanderMobile.Utilites;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using WelvaVan;
public class SubChannelNaviListItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public TextMeshProUGUI titleTxt;
    public GameObject underline;
  
  
    UnityEngine.UI.Image BG;

    [SerializeField]
    private VRContentListSubNodesItemRespVo data = null;
    public VRContentListSubNodesItemRespVo Data
    {
        get
        {
            return data;
        }
    }

    public event Action<VRContentListSubNodesItemRespVo> OnSelectHandler;

    /// <summary>
    /// Visual-only counterpart of Selected: it toggles the underline and swaps the sprite without
    /// raising OnSelectHandler.
    /// </summary>
    public bool SelectEffect
    {
        set
        {
            underline.gameObject.SetActive(value);
           
            // SelectEffect can be set before Start has run, so BG may still be unassigned here.
            if(BG == null)
            {
                BG = transform.Find("Image").GetComponent<UnityEngine.UI.Image>();
            }
            BG.sprite = value ? ContentTemplateManager.Instance.SecMenuSprite_S : ContentTemplateManager.Instance.SecMenuSprite_N;
        }
    }
    
    /// <summary>
    /// Selection state is the underline's active flag; setting it to true or false raises
    /// OnSelectHandler with the current data, even when that data is null.
    /// </summary>
    public bool Selected
    {
        get { return underline.gameObject.activeSelf; }
        set
        {
            underline.gameObject.SetActive(value);
            if (OnSelectHandler != null)
            {
                OnSelectHandler(data);
            }
        }
    }

    public Color NormalColor = new Color(0.25f, 0.25f, 0.25f, 1f);
    public Color SelectedColor = new Color(1f, 1f, 1f, 1f);

    private void Start()
    {
        BG = transform.Find("Image").GetComponent<UnityEngine.UI.Image>();

        // A fixed tint is set once; the hover and selection sprite swaps are drawn under this
        // tint.
        BG.color = new Color(0.2509f, 0.8156f, 1);

        transform.GetComponent<Button>().onClick.AddListener(OnClickHandler);

    }

    private void OnClickHandler()
    {
        // A click is ignored on a cleared entry (data is null) and on an entry that is already
        // selected, so the event fires once per selection.
        if (data != null && !Selected)
        {
            Selected = true;
           
        }
    }

    void Update()
    {

    }

    public void Empty()
    {
        data = null;
        titleTxt.text = "";
    }

    /// <summary>
    /// The argument must be non-null because categoryName is read straight away.
    /// </summary>
    internal void SetData(VRContentListSubNodesItemRespVo data)
    {
        this.data = data;
        titleTxt.text = data.categoryName;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        BG.sprite = ContentTemplateManager.Instance.SecMenuSprite_S;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // A selected entry keeps its selected sprite when the pointer leaves; only an unselected
        // entry goes back to the normal sprite.
        if (!Selected)
        {
            BG.sprite = ContentTemplateManager.Instance.SecMenuSprite_N;
        }
    }
}
