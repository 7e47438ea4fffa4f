/*
 * Runs a self-dismissing message box. When the box is enabled, a coroutine waits deletetime
 * seconds, asks the MessageBox singleton to show the entry at the top of its stack, and then
 * invokes m_DismissAction if one is set. Awake caches the child label and icon and loads two
 * sprites. Start then chooses one of the sprites by checking the label text.
 */
using ZENNETO.StanderMobile.Utilites;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class NoButtonBoxManager : MonoBehaviour
{
    private Coroutine coroutine;
    /// <summary>
    /// Delay in seconds before the box is dismissed; the default is 3.
    /// </summary>
    public float deletetime = 3f;
    public Action m_DismissAction;

    Transform zi;
    Image sun;
    TextMeshProUGUI txt;

    Sprite yihan;
    Sprite gaoxing;

    private void Awake()
    {
        // Expects child 0 to contain the icon Image as its first child and child 1 to carry the
        // TextMeshPro label. Reordering children in the prefab breaks these lookups.
        zi = transform.GetChild(0);
        txt = transform.GetChild(1).GetComponent<TextMeshProUGUI>();
        sun = zi.transform.GetChild(0).GetComponent<Image>();

        yihan = Resources.Load<Sprite>("Images/image");
        Debug.Log("dev----NoButtonBoxManager---失败图片 : " + yihan);

        gaoxing = Resources.Load<Sprite>("Images/image2");
        Debug.Log("dev----NoButtonBoxManager---成功图片 : " + gaoxing);

    }

    private void OnEnable()
    {
        // Runs on every enable, so a box that is shown again gets a fresh full timeout.
        coroutine = StartCoroutine(OnDeleteTimeOut());
    }
    private void Start()
    {
        // Start runs only once per component, so the icon is chosen on the first enable and is not
        // updated if the text changes later.
        ChangeImage();
    }

    void ChangeImage()
    {
        if (yihan == null)
        {
            Debug.LogError("dev----NoButtonBoxManager---失败图片为空");
        }
        if (gaoxing == null)
        {
            Debug.LogError("dev----NoButtonBoxManager---成功图片为空");
        }
        if (txt.text == null)
        {
            Debug.LogError("dev----NoButtonBoxManager---文本为空");
        }

        // Text containing the checked literal gets the gaoxing sprite; any other text gets yihan.
        if (txt.text.Contains("成功"))
        {
            Debug.LogError("dev----NoButtonBoxManager---成功");
            sun.sprite = gaoxing;
        }
        else
        {
            Debug.LogError("dev----NoButtonBoxManager---失败");
            sun.sprite = yihan;
        }


    }

    IEnumerator OnDeleteTimeOut()
    {
        yield return new WaitForSeconds(deletetime);
        Singleton<MessageBox>.Instance.ShowStackPeekMsgBox();
        if (m_DismissAction!=null)
        {
            m_DismissAction();
        }
    }
}
