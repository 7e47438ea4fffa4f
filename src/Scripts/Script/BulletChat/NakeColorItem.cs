/*
 * One swatch in the NakeColorChoicePopUI picker: Init shows the ColorData's sprite, tint and name,
 * and a click sends that ColorData to the popup's SwitchColorCallBack.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class NakeColorItem : MonoBehaviour
{

    private ColorData colorData;

    private Button ColorBtn;

    public Image colorImg;

    public Transform ColorName;

    private NakeColorChoicePopUI NakeColorChoicePopUI;
    void Start()
    {
        ColorBtn = GetComponent<Button>();
        ColorBtn.onClick.AddListener(OnColorBtnClick);
        // Found once at Start; if no such popup exists then, clicks do nothing.
        NakeColorChoicePopUI = FindObjectOfType<NakeColorChoicePopUI>();
    }


    public void Init(ColorData colorData)
    {
        this.colorData = colorData;
        colorImg.sprite = colorData.Sprite;

        // int.Parse throws on a non-numeric ID; above 3 the swatch takes the TopLeft hex tint (ID
        // "7"), otherwise white keeps the sprite's own colours (ID "1").
        if (int.Parse(colorData.ID) > 3)
        {
            colorImg.color = ColorUtil.HexToColor(colorData.TopLeft);
        }
        else
        {
            colorImg.color = Color.white;
        }

        // An empty or null Name hides the label object rather than showing blank text.
        if (string.IsNullOrEmpty(colorData.Name)) {
            ColorName.gameObject.SetActive(false);
        }
        else
        {
            ColorName.gameObject.SetActive(true);
            ColorName.GetComponentInChildren<TextMeshProUGUI>().text = colorData.Name;
        }
    }

    private void OnDestroy()
    {
        ColorBtn.onClick.RemoveListener(OnColorBtnClick);
    }

    private void OnColorBtnClick()
    {
        if(NakeColorChoicePopUI != null)
        {
            if (NakeColorChoicePopUI.SwitchColorCallBack != null)
            {
                NakeColorChoicePopUI.SwitchColorCallBack.Invoke(colorData);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

  
}
