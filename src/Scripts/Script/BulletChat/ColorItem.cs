/*
 * Shows one colour choice as a button: Init fills the swatch sprite, tint and optional name label
 * from a ColorData, and a click passes that same ColorData to the SwitchColorCallBack of the
 * ColorChoicePopUI found in the scene at Start.
 */
using DORRONORCommon;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ColorItem : MonoBehaviour
{
    private ColorData colorData;
    private Button ColorBtn;
    public Image colorImg;
    public Transform ColorName;
    private ColorChoicePopUI ColorChoicePopUI;
    void Start()
    {
        ColorBtn = GetComponent<Button>();
        ColorBtn.onClick.AddListener(OnColorBtnClick);
        ColorChoicePopUI = FindObjectOfType<ColorChoicePopUI>();
    }
    public void Init(ColorData colorData)
    {
        this.colorData = colorData;
        colorImg.sprite = colorData.Sprite;

        // ID must parse as an integer or int.Parse throws; IDs above 3 are tinted with the TopLeft
        // hex, so "5" is tinted while "2" is left white and the sprite shows its own colours.
        if (int.Parse(colorData.ID) > 3)
        {
            colorImg.color = ColorUtil.HexToColor(colorData.TopLeft);
        }
        else
        {
            colorImg.color = Color.white;
        }

        if (string.IsNullOrEmpty(colorData.Name))
        {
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
        if(ColorChoicePopUI != null)
        {
            if (ColorChoicePopUI.SwitchColorCallBack != null)
            {
                ColorChoicePopUI.SwitchColorCallBack.Invoke(colorData);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

  
}
