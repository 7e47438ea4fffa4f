/*
 * Sets up the InputFieldForSearch on the same object once in Awake, giving it a search-style touch
 * keyboard and the character limit from the inspector. Each frame it checks the on-screen keyboard
 * and, when that keyboard reports Done, asks the first VideoSearchPanel found in the scene to
 * confirm the search. The two accessors write and read the field's text.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
public class InputField_Custom : MonoBehaviour
{
    InputFieldForSearch inputField = null;

    /// <summary>
    /// The limit is copied into the input field only in Awake, so changing it afterwards does not
    /// reach the field.
    /// </summary>
    public int characterLimit = 15;

    void Awake()
    {
        inputField = GetComponent<InputFieldForSearch>();
        inputField.keyboardType = TouchScreenKeyboardType.Search; // ·¢ËÍ°´Å¥
        inputField.characterLimit = characterLimit; // ×Ö·ûÏÞÖÆ
    }
     
    void Update()
    {
        if(inputField==null|| inputField.TouchScreenKeyboard == null)
        {
            return;
        }
        if (inputField.TouchScreenKeyboard.status == TouchScreenKeyboard.Status.Done)
        {
            // The scene is searched each time the keyboard reports Done; if no VideoSearchPanel
            // exists, nothing happens.
            var searchPanel = FindObjectOfType<VideoSearchPanel>();
            if (searchPanel != null)
            {
                searchPanel.ConfirmKey();
            }
        }
    }

    /// <summary>
    /// ÉèÖÃ¼üÅÌÊäÈëÄÚÈÝ
    /// </summary>
    /// <param name="con"></param>
    public void SetInputFieldStr(string con)
    {
        // Null and empty input both leave the field empty, so callers can clear it with either.
        if (con == null||con.Equals(""))
        {
            inputField.text = "";
            return;
        }
        inputField.text = con;
    }

    public string GetInputFieldStr()
    {
        return inputField.text;
    }
}
