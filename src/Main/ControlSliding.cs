using UnityEngine;
using UnityEngine.UI;

public class ControlSliding : MonoBehaviour
{

    public RectTransform Content;
    public Button buttonUp;    
    public Button buttonDown;    
    public Scrollbar scr;

    float value = 0.03f;

    // Start is called before the first frame update
    void Start()
    {
        buttonUp.onClick.AddListener(BtnUP);
        buttonDown.onClick.AddListener(BtnDown);
    }

    private void OnEnable()
    {
        Content.anchoredPosition = Vector2.zero;

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void BtnUP()
    {
        scr.value += value;
    }

    void BtnDown()
    {
        scr.value -= value;
    }

}
