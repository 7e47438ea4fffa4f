/*
 * Shows a message with a title, using the default title when none is given, and destroys the whole
 * alert object when OK is pressed.
 */
using ZENNETO.StanderMobile.Utilites;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIAlert : MonoBehaviour {
    public TextMeshProUGUI titleTxt;
    public TextMeshProUGUI contentTxt;
    public Button btnOK;

    void Start() {
        btnOK.onClick.AddListener(() => {
            GameObject.Destroy(this.gameObject);
        });
    }

    public void Show(string msg, string title = "提示") {
        titleTxt.text = title;
        contentTxt.text = msg;
    }

    void Update() {
        
    }
}
